/*
 * Plain holder of a friend detail, a gift config list, a chair id and a social id.
 */
using System.Collections.Generic;

public class S_SocialInfo
{
    public S_FriendDetail playerInfo;
    public List<S_GiftConfig> giftConfig;
    public int chairId;
    public string socialId;
}
