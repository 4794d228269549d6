/// <summary>
/// Shows Character1 when PlayerInfo.CharacterID is 0 and Character2 when it is 1; any other ID
/// leaves the material's current texture unchanged.
/// </summary>
[global::System.Serializable]
public class Playername : global::UnityEngine.MonoBehaviour
{
    public Playername() {}
    public virtual void Start()
    {
        if ((global::PlayerInfo.CharacterID == 0)) this.renderer.material.mainTexture = global::PlayerInfo.Character1;
        if ((global::PlayerInfo.CharacterID == 1)) this.renderer.material.mainTexture = global::PlayerInfo.Character2;
    }
    /// <summary>
    /// Repeats the Start check every frame so a change to CharacterID shows at once.
    /// </summary>
    public virtual void Update()
    {
        if ((global::PlayerInfo.CharacterID == 0)) this.renderer.material.mainTexture = global::PlayerInfo.Character1;
        if ((global::PlayerInfo.CharacterID == 1)) this.renderer.material.mainTexture = global::PlayerInfo.Character2;
    }
}
