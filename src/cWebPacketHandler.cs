/*
 * Builds the ranking server's three requests as JSON objects that each carry the stored user ID
 * and token. Send posts them through cWebNetworkManager to the address from cGamebaseManager and
 * maps the answer text onto a packet class. For a caller, success means a packet was parsed; the
 * result code in the header is not checked here.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The ranking server's requests: JSON with the user ID and token, posted to the server address
/// plus "/" and the request name.
/// </summary>
public class cWebPacketHandler : cSingleton<cWebPacketHandler>
{
    public void Req_SetProfile(int inFlagID, string inNickname, Action<bool, cPacketResProfile> inCallback)
    {
        JsonData tempRequest = NewRequest();
        // The flag ID goes out under the key country, the same name as the country field of
        // cWebPacketProfile in ranking rows.
        tempRequest["country"] = inFlagID;
        tempRequest["nickname"] = inNickname;
        Send("SetProfile", tempRequest, inCallback);
    }

    public void Req_SetRanking(int inScore, Action<bool, cPacketResSetRanking> inCallback)
    {
        JsonData tempRequest = NewRequest();
        tempRequest["score"] = inScore;
        Send("SetRanking", tempRequest, inCallback);
    }

    public void Req_GetRanking(Action<bool, cPacketResGetRanking> inCallback)
    {
        Send("GetRanking", NewRequest(), inCallback);
    }

    private JsonData NewRequest()
    {
        JsonData tempRequest = new JsonData();
        tempRequest["userID"] = cUserInfoData.GetUserID();
        tempRequest["token"] = cUserInfoData.GetToken();
        return tempRequest;
    }

    /// <summary>
    /// The callback hears false, with no packet, when the request fails or the answer is no packet.
    /// </summary>
    private void Send<T>(string inRequestName, JsonData inRequest, Action<bool, T> inCallback) where T : class
    {
        string tempUrl = cGamebaseManager.Instance.GetServerAddress() + "/" + inRequestName;
        cWebNetworkManager.Instance.Post(tempUrl, inRequest.ToJson(), delegate(bool inIsSuccess, string inText)
        {
            T tempPacket = null;
            if (inIsSuccess)
            {
                // A body that is not valid JSON for T yields no packet, so the exception does not
                // escape the network callback.
                try { tempPacket = JsonMapper.ToObject<T>(inText); }
                catch (JsonException) { tempPacket = null; }
            }

            if (inCallback != null) inCallback(tempPacket != null, tempPacket);
        });
    }
}

#region Packets
public class cPacketHeader
{
    public int resultCode;
}

public class cPacketResProfile
{
    public cPacketHeader header;
}

public class cPacketResSetRanking
{
    public cPacketHeader header;
}

public class cPacketResGetRanking
{
    public cPacketHeader header;
    public cPacketBodyGetRanking body;
}

public class cPacketBodyGetRanking
{
    public List<cWebPacketRankingIfo> topRankingList;
    public List<cWebPacketRankingIfo> rankingList;
}

public class cWebPacketProfile
{
    public string nickname;
    public int country;
}

public class cWebPacketRankingIfo
{
    public int rank;
    public int score;
    public bool myRanking;
    public cWebPacketProfile profile;
}
#endregion
