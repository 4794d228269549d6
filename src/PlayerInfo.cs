using UnityEngine;

/// <summary>
/// The lobby's character pick: CharacterID, Character1 and Character2 as the NetworkManager
/// component on the "NetworkManager" object holds them.
/// </summary>
public static class PlayerInfo
{
    public static int CharacterID { get { return Lobby().CharacterID; } }
    public static Texture Character1 { get { return Lobby().Character1; } }
    public static Texture Character2 { get { return Lobby().Character2; } }

    static NetworkManager Lobby()
    {
        return GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
    }
}
