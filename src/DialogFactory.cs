/*
 * Opens and closes pooled dialog prefabs and keeps the open ones on a stack. Spwan takes an
 * instance by the enum member's name from the SpawnPool on the same GameObject, pushes it, lets
 * its DialogBase initialise and parents it under this object. DeSpwan pops the stack, returns the
 * instance to the pool and may reopen a parent dialog. Update sends Close to the top of the stack
 * when Escape is pressed, so stack order decides which dialog Escape closes.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class DialogFactory : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no factory object is alive.
	/// </summary>
	public static DialogFactory Instance = null;
	private Stack<Transform> _dialogStack = new Stack<Transform>();
	public Stack<Transform> DialogStack {
		get { return _dialogStack; }
	}
	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public Transform Spwan (PrefabTypeEnum type)
	{
		try {
			// The pool is searched by type.ToString(), so each enum member name must match a
			// prefab name in the pool. Any exception in this block is caught below, logged and
			// turned into a null result.
			var trans = GetComponent<SpawnPool> ().Spawn (type.ToString ());
			_dialogStack.Push (trans);

			DialogBase db = trans.GetComponent<DialogBase> ();
			if (db != null) {
				db.Create ();
			}

			trans.transform.parent = null;
			// Passing false keeps the prefab's local position, rotation and scale relative to the
			// factory rather than keeping its world placement.
			trans.transform.SetParent (transform, false);
			return trans;
		} catch (Exception e) {
			Debug.LogError (e.ToString ());
			return null;
		}
	}

	public void DeSpwan (Transform trans)
	{
		// Only the top entry is removed, and checking Count first keeps Pop from throwing on an
		// empty stack.
		if (_dialogStack.Count != 0) {
			_dialogStack.Pop ();
		}
		GetComponent<SpawnPool> ().Despawn (trans);
		DialogBase db = trans.GetComponent<DialogBase> ();
		if (db != null) {
			db.Dispose ();
			// The parent dialog is reopened through Spwan, which pushes it onto the stack. Parent
			// is then cleared so that a later despawn of this pooled instance does not reopen the
			// same parent again.
			if (db.Parent != null) {
				Spwan (db.Parent.Value);
				db.Parent = null;
			}
		}
	}

	void Update ()
	{
		if (Utility.IsPressedEscKey) {
			if (_dialogStack != null && _dialogStack.Count != 0) {
				var dialog = _dialogStack.Peek ();	
				if (dialog != null) {
					// SendMessage with default options expects a Close method on the dialog and
					// logs an error if there is none.
					dialog.SendMessage("Close");
				}
			}
		}
	}

	/// <summary>
	/// Member names double as pool prefab names in Spwan.
	/// </summary>
	public enum PrefabTypeEnum
	{
		Bag,
		RankList,
		Mail,
		MailDetail,
		Activity,
		MessageBox,
		Shop,
		VIP,
		UserDetailInfo,
		Setting,
		BagSellBuy,
		GetReward,
		GiveProp,
		SelectHeader,
		PrivateRoom,
		Equipment,  
		UnlockCannonMulti,
		LevelFX,
		LevelUpReward,
		SignIn,
		LuckyDraw,
		Register,
		SwitchAccount,
		LogIn,
		Forging,
		Low,
		Middle,
		Heigh,
		NobleGift,
		FirstPay,
		Converter,
		RankReward,
		BindAccount,
		MessageText,
		Friend,
		Pawn,
		AddFriend,
		FriendAction,
		UserInfo,
		SelfUserInfo,
		SendGift,
		ChangeNickName,
		CasinoEntrance,
		PayWay,
		HeaderPickWay,
		UserServiceAgreement,
		CheckAdultService,
		ConvertCode,
		LoudSpeakerSender,
		LotteryTrend,
		LotteryRankList,
		GoldQuickPay,
		VIPQuickPay,
		DiamonQuickPay,
		ChangePassword,
		Competitive,
		CompetitiveRule,
		PVPBalance,
		WaitPVPCompleted,
		UpUp,
		CannonUpgrate,
		PVPRewardGoldFly,
		RealName,
		Fragment,
		FragmentDetail,
		FragmentSend,
		FruiteMachine,
		FruiteMachineBalanceAnimation,
		FruiteMachineEntrance,
		Task,
		EnergyBarBalance,
		WeeklySignIn,
		NewActivity,
		LowGoldQuickPay,
		MiddleGoldQuickPay,
		HighGoldQuickPay,
		LowDiamonQuickPay,
		MiddleDiamonQuickPay,
		HighDiamonQuickPay,
		PreferentialRecharge,
		MobileRegister,
		MobileFastCreate,
		PhoneRegister,
		RegisterAccount,
		RechargeLuckyDraw,
		WorldBossComming,
		WorldBossBalance,
		RechargeLuckyDrawAnimation,
		GrandCompetitive,
		GrandCompetitiveReward,
		GrandCompetitiveRule,
		GrandCompetitiveFamous,
		GrandCompetitiveDailyRank,
		GrandCompetitiveBalance,
		GrandCompetitiveGameStart,
		GrandCompetitiveGameEnd,
		CompetitiveEntrance,
		Share,
		CDK,
		GlobalRank,
		ImageAuthenCode,
		GameLuckyDraw,
		ShowWay,
		VersionUpdate,
		ActivityNotice,
		FloatNumber_4,
		FloatNumberDown,
		GrandCDK,
		ExcessCannonMulti,
		ExcessMultiInstruction,
		ExitInfo,
		CrazyLoading,
		SceneTransition,
		GoldFingerFrog,
		PKEntrance,
		GrandCompetitiveShop,
		DailyRecharge,
		TomorrowGift,
		SuperLuckydrawRecharge,
		LimitedRecharge,
		HappyGift,
		MagicGift,
		NewRoleGift,
		GiftPackage,
		InviteFriends,
		PrivateRoomWaiting,
		ConvertPhone,
		PKRule,
		BombGoldRule,
		RewardPopwindow,
		Addiction,
		ExitCommend,
		Diagram,
		LogoutAccount,
		GlobalOnlineDraw,
		CheckUserLisence
	}
}
