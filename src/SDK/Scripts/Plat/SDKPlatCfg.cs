namespace SDK.Scripts.Plat
{
    /// <summary>
    /// Game settings handed to the platform by IGamePlat.Init.
    /// </summary>
    public class SDKPlatCfg
    {
        public int gameId;
        public int platId;
        public string appKey;
        public string domain;
        public string channel;

        public SDKPlatCfg(int gameId, int platId)
        {
            this.gameId = gameId;
            this.platId = platId;
        }
    }
}
