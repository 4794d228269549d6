/*
 * Shows the chosen character's texture: ID 0 uses Character1, ID 1 uses Character2, and any other
 * ID keeps the current texture.
 */
using UnityEngine;

public class Playername : MonoBehaviour
{
    public virtual void Start()
    {
        if (PlayerInfo.CharacterID == 0) renderer.material.mainTexture = PlayerInfo.Character1;
        if (PlayerInfo.CharacterID == 1) renderer.material.mainTexture = PlayerInfo.Character2;
    }
    public virtual void Update()
    {
        // Checking again every frame picks up a CharacterID change made after Start.
        if (PlayerInfo.CharacterID == 0) renderer.material.mainTexture = PlayerInfo.Character1;
        if (PlayerInfo.CharacterID == 1) renderer.material.mainTexture = PlayerInfo.Character2;
    }
}
