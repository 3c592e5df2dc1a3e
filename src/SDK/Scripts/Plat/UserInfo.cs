using SimpleJson;

namespace SDK.Scripts.Plat
{
    /// <summary>
    /// The player as the platform's login reply describes him.
    /// </summary>
    public class UserInfo
    {
        public int userId;
        public long timeExpire;
        public int gender;
        public string nickName;
        public int headIndex;
        public string picUrl;
        public string deviceToken;
        public float platCoin;
        /// <summary>
        /// The whole login reply.
        /// </summary>
        public JsonObject loginInfo;
    }
}
