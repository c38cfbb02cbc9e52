using System.Collections.Generic;

/// <summary>
/// A player skin, and the list of the game's skins.
/// </summary>
public class PlayerSelectModel
{
    public string PlayerSkinName;

    public List<PlayerSelectModel> FillPlayerList()
    {
        return new List<PlayerSelectModel> { new PlayerSelectModel { PlayerSkinName = "YoungBuck" } };
    }
}
