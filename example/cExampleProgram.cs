using System;
using System.Globalization;

/// <summary>
/// The start: "dotnet run --project example [WIDTHxHEIGHT]" builds the scene and reads typed
/// commands from standard input until quit or the end of input.
/// </summary>
public static class cExampleProgram
{
    public static void Main(string[] inArgs)
    {
        int tempWidth = 1080;
        int tempHeight = 1920;
        if (inArgs.Length > 0)
        {
            string[] tempSize = inArgs[0].Split('x');
            tempWidth = int.Parse(tempSize[0], CultureInfo.InvariantCulture);
            tempHeight = int.Parse(tempSize[1], CultureInfo.InvariantCulture);
        }

        cExamplePlayer tempPlayer = new cExamplePlayer(tempWidth, tempHeight);
        string tempLine;
        while (!tempPlayer.IsQuit && (tempLine = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + tempLine);
            try
            {
                tempPlayer.Execute(tempLine);
            }
            catch (Exception tempException)
            {
                Console.WriteLine("error: " + tempException);
            }
        }
        tempPlayer.Close();
    }
}
