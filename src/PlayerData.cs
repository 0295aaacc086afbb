/// <summary>
/// Player-side constants: game scenes (report keys) and pay resource types.
/// </summary>
public class PlayerData
{
    public enum GameScene
    {
        GAME_LOGIN,
        GAME_MAIN,
        GAME_FISHING,
        GAME_LOADING,
        GAME_GOLDFINGER,
        GAME_SLOTMACHINE,
        GAME_BULLFIGHT,
        GAME_LUCKY,
        GAME_DICE,
        GAME_GrandCompetitiveReady,
        GAME_GrandCompetitiveLoading,
        GAME_CENTERSLOTMACHINE,
        GAME_GrandPVP,
        GAME_RBWar,
        GAME_CENTERWAR,
        GAME_BOMBHAPPY,
    }

    // S_TradeItem.type: 1 is gold (Shop shows the gold sprite for type 1)
    public enum PayResourceType
    {
        Diamon,
        Gold,
    }
}
