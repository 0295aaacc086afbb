/// <summary>
/// Behaviour-report codes passed to Utility.ReportPlayerBehavior / ReportPlayerBehaviorNew.
/// </summary>
public enum ReportBehavior
{
    /// <summary>
    /// No member has an explicit value, so each one equals its position counted from 0
    /// (FruitMachineStartButton is 0, LotteryBert_1 is 8, Lottery_ReadRankingRank is 11); inserting
    /// or reordering members changes the numbers of every member after that point.
    /// </summary>
    FruitMachineStartButton,
    FruitMachineCancelBet,
    FruitMachineSetting,
    FruitMachineRule,
    FruitMachineHistory,
    FruitMachineQuit,
    FruitMachineCharge,
    FruitMachineHangUp,
    LotteryBert_1,
    LotteryBert_2,
    Lottery_PayStart,
    Lottery_ReadRankingRank,
}

/// <summary>
/// Every enum here is numbered from 0 by position in the same way; BehaviorType and BehavorType are
/// separate types whose members share small numbers, so BetGold and CrystalWishSuccess are both 1.
/// </summary>
public enum BehaviorType
{
    EnterRoom_Casino,
    BetGold,
    BankerTime,
    ShowBeBankerDialog,
    TouchBeBanker,
    JionBanker_YM_8,
    Join_Succee,
    OpenRecharge,
    RedPacket_OpenPacketPage,
}

public enum BehavorType
{
    inGoldFinger,
    CrystalWishSuccess,
}

public enum ReportActionTypeEnum
{
    OnChangeNickNameButtonClicked,
    OnChangeHeaderButtonClicked,
    OnChangePassWordButtonClicked,
}

public enum UserActionEnumV2
{
    MiniGame_RankingListOpen,
    MiniGameRoomShopButtom,
}

public enum ReportPlayerBehaviour
{
    BullFightRedPacketButtonClicked,
    OpenBullFightRedPacket,
}

public enum ReportBehaviorType
{
    PlayerLogin,
    LoginResultSuccess,
}

public enum PlayerBehaviorType
{
    TaskContainer,
    TaskJump,
}

public enum UmengRecordTypeEnum
{
    BagBtn,
}

public enum ReportPlayerBehaviorCode
{
    PopUpFriends,
}

public enum ReportActionType
{
    BIND_PHONE,
}

public enum PlayerBehaviorCode
{
    EnterGame_Succ,
    EnterGame_Fail,
}

public enum ClientBehaviorDefine
{
    CBD_JOINEXCHANGE,
}
