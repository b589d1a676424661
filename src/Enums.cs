/// <summary>
/// Groups the game's named values as nested enums: purchasable products, purchase outcome, door,
/// screen, dialog box, train and video states.
/// </summary>
public class Enums {
	public enum BuyProduct {				
		NoAds,
		Money50K,
		Money250K,
		Money1000K,
		TrainEngine,
		TrainStop,
		TrainBrake,
		TrainWagon,
	};

	public enum BuyState {
		Buy,Nomoney,
	};

	public enum DoorState {
		/// <summary>
		/// None comes last, so an unassigned field of this type defaults to Opened (zero), not
		/// None.
		/// </summary>
		Opened,Closed,None
	};

	public enum ScreenState {
		StartScreen,
		ChooseScreen,
		GameScreen,
		ShareMenu,
		Achievements,
		MissionComplete,
		ShopMenu,
		MissionNext,
	};

	public enum ShowBox
	{
		GetMoney,BuyTrain,WaitMoney,ChooseTrain,NoMoney,BuyEngine,BuyStop,BuyBrake,BuyWagon,SellWagon,ShowMission,None
	};

	public enum TrainState
	{
		Move,Stop,Station,StopAll,None
	};

	public enum VideoType
	{
		Choose,ShowMoney,CompletedMoney,CompletedChoose,None
	};       
} 
