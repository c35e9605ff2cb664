// The player's profile. The game's profile code sets it; nothing here saves or loads it.
public class GameProfile
{
    // Singleton, always there
    public static GameProfile SharedInstance = new GameProfile();

    public PlayerProfile Player = new PlayerProfile();
}

public class PlayerProfile
{
    // Id of the environment set the player last played
    public int savedEnvSet;
}
