// Stand-in for the game's ranking server: an HttpListener on the address it is given, all in
// memory. POST /SetProfile {userID, token, country, nickname}, /SetRanking {userID, token, score}
// (keeps each user's best) and /GetRanking {userID, token} (the top three and the ranked list,
// highest score first, rank from 1, myRanking on the caller's row). Each answer is
// {"header":{"resultCode":1},"body":{...}}; a request without a user ID gets resultCode 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

public class GameServer
{
    private class User
    {
        public int country;
        public string nickname = string.Empty;
        public int? bestScore;
    }

    private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
    private readonly HttpListener _listener = new HttpListener();

    public static void Main(string[] inArgs)
    {
        string tempAddress = inArgs.Length > 0 ? inArgs[0] : "http://localhost:5080/";
        new GameServer().Start(tempAddress);
        Console.WriteLine("GameServer listening on " + tempAddress);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public void Start(string inAddress)
    {
        _listener.Prefixes.Add(inAddress.EndsWith("/") ? inAddress : inAddress + "/");
        _listener.Start();
        _listener.BeginGetContext(OnContext, null);
    }

    public void Stop() { _listener.Close(); }

    private void OnContext(IAsyncResult inResult)
    {
        HttpListenerContext tempContext;
        try { tempContext = _listener.EndGetContext(inResult); }
        catch (Exception) { return; }
        _listener.BeginGetContext(OnContext, null);

        JsonObject tempAnswer;
        lock (_users)
        {
            try { tempAnswer = Answer(tempContext.Request.Url.AbsolutePath.Trim('/'), JsonNode.Parse(new StreamReader(tempContext.Request.InputStream).ReadToEnd()).AsObject()); }
            catch (Exception) { tempAnswer = null; }
        }
        if (tempAnswer == null) tempContext.Response.StatusCode = 404;
        byte[] tempBytes = Encoding.UTF8.GetBytes(tempAnswer == null ? "{}" : tempAnswer.ToJsonString());
        tempContext.Response.ContentType = "application/json";
        tempContext.Response.OutputStream.Write(tempBytes, 0, tempBytes.Length);
        tempContext.Response.Close();
    }

    private JsonObject Answer(string inRequest, JsonObject inBody)
    {
        string tempUserID = (string)inBody["userID"];
        JsonObject tempBody = new JsonObject();
        if (string.IsNullOrEmpty(tempUserID)) return Packet(0, tempBody);
        if (!_users.TryGetValue(tempUserID, out User tempUser)) _users[tempUserID] = tempUser = new User();

        switch (inRequest)
        {
            case "SetProfile":
                tempUser.country = (int)inBody["country"];
                tempUser.nickname = (string)inBody["nickname"];
                break;
            case "SetRanking":
                tempUser.bestScore = Math.Max(tempUser.bestScore ?? 0, (int)inBody["score"]);
                break;
            case "GetRanking":
                List<KeyValuePair<string, User>> tempRanked = _users.Where(u => u.Value.bestScore.HasValue).OrderByDescending(u => u.Value.bestScore.Value).ToList();
                JsonArray tempList = new JsonArray();
                JsonArray tempTop = new JsonArray();
                for (int i = 0; i < tempRanked.Count; i++)
                {
                    tempList.Add(Row(i + 1, tempRanked[i], tempUserID));
                    if (i < 3) tempTop.Add(Row(i + 1, tempRanked[i], tempUserID));
                }
                tempBody["topRankingList"] = tempTop;
                tempBody["rankingList"] = tempList;
                break;
            default:
                return null;
        }
        return Packet(1, tempBody);
    }

    private static JsonObject Row(int inRank, KeyValuePair<string, User> inUser, string inCallerID)
    {
        return new JsonObject
        {
            ["rank"] = inRank,
            ["score"] = inUser.Value.bestScore.Value,
            ["myRanking"] = inUser.Key == inCallerID,
            ["profile"] = new JsonObject { ["nickname"] = inUser.Value.nickname, ["country"] = inUser.Value.country },
        };
    }

    private static JsonObject Packet(int inResultCode, JsonObject inBody)
    {
        return new JsonObject { ["header"] = new JsonObject { ["resultCode"] = inResultCode }, ["body"] = inBody };
    }
}
