/*
 * A Unity component that fills one of four building info panels with the stats of the building
 * picked by the static id and handles the buy or upgrade button. The id holds both the building
 * series and its level: the last digit (id%10) is the level, and the numeric range picks the
 * panel. Start shows an optional buy tip and calls InitData, which activates the matching panel
 * and dispatches to one fill method. Each fill method scans the panel's children by name and sets
 * sprites, labels and sliders from TankData, comparing the current, next and max level entries.
 * Upgrade checks the funds, changes the tank status, id and currency, then refills the panel.
 */
using UnityEngine;


/// <summary>
/// buidling info class.
/// </summary>
public class BuildingInfoData : MonoBehaviour {
	/// <summary>
	/// Shared by every instance and read by all methods here; it must be set before Start runs. The
	/// last digit is the level, so 123 means level 3 of the 120 series. InitData's ranges are
	/// exclusive: 111–119 main base, 121–399 attack, 401–499 mine, 501–599 cannon. The bounds 110,
	/// 120, 400 and 500 match no panel. Upgrade adds one to it when a tank has already been bought.
	/// </summary>
	public static int id;
	/// <summary>
	/// Only one of the four category panels is activated, by InitData according to the id range;
	/// each fill method moves its panel to the local origin once it is filled.
	/// </summary>
	public GameObject mainbuidling_panel;
	public GameObject attackbuidling_panel;
	public GameObject minebuidling_panel;
	public GameObject canonbuidling_panel;
	/// <summary>
	/// Activated only in Start, when id is 121 and the tank status query (1,2) returns 0.
	/// </summary>
	public GameObject buy_tip;

	private GameObject alter_dialog;
	/// <summary>
	/// Its UISprite switches between the buy and upgrade sprites. At max level it gets the finish
	/// sprite and its BoxCollider is turned off, so it can no longer be clicked.
	/// </summary>
	public GameObject updateButton;
	/// <summary>
	/// Moved off-screen to y -500 when funds are short, and deactivated by InitData once the
	/// building is at max level.
	/// </summary>
	public GameObject update_panel;
	/// <summary>
	/// Needs an AlertDialog component, because Upgrade calls ControlLayerEvent on it when funds run
	/// short.
	/// </summary>
	public GameObject not_enough_money_dialog;


	// Use this for initialization
	void Start () {		
		// The buy tip is set before InitData, so it stays even if InitData then hides the update
		// panel at max level.
		if(id==121&&TankStatusInfor.Instance.getTankStatus(1,2)==0){
			buy_tip.SetActive(true);
		}
		InitData();		
	}
	
	/// <summary>
	/// Upgrade this building.
	/// </summary>
	public void Upgrade(){
		// Returns early with no state change when funds are short. Otherwise an owned building
		// moves up one level, or a first purchase is recorded at the current id; then the price is
		// deducted, the HUD label updated and an event sent.
		int funds;
		int cost;
		// The currency type always comes from the next level's entry (id+1), owned or not. For id
		// 123 it is the type of 124, and the same string later picks which balance is charged.
		string costType=TankData.Instance.GetBuildingBuyTypeById(id+1);

		// An owned building pays the price of the next level. An unbought one pays the price of
		// its current id, which is the purchase price: with id 121, bought pays 122's cost and
		// unbought pays 121's.
		if(PlayInfor.Instance.hasbuyedTank()){
			cost=TankData.Instance.GetBuildingBuyCostById(id+1);
		}else{
			cost=TankData.Instance.GetBuildingBuyCostById(id);
		}
		// An exact string compare: any other value, null included, takes the money path.
		if(costType=="golden"){
			funds=PlayInfor.Instance.getGolden();
			if(funds<cost){
				// On a shortfall the upgrade panel is moved off-screen and the alert shown; the
				// return comes before any status, id or balance change.
				update_panel.transform.localPosition=new Vector3(0,-500,0);
				not_enough_money_dialog.SetActive(true);
				not_enough_money_dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);					
				return ;
			}
		}else{
			funds=PlayInfor.Instance.getMoney();
			if(funds<cost){
				update_panel.transform.localPosition=new Vector3(0,-500,0);
				not_enough_money_dialog.SetActive(true);
				not_enough_money_dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);				
				return ;
			}

		}
		// The tank status is only advanced while the level digit is below the max, using the id
		// from before the increment. With max 5, id 124 advances and id 125 does not.
		if(id%10<TankData.Instance.GetBuildingMaxLevelById(id)){
			TankStatusInfor.Instance.updateTankStatus(id);
		}
		// On the owned path this increment stands, and setCost then equals the id+1 cost checked
		// above. On the unbought path it is undone at once, so the id only grows on a real
		// upgrade.
		id=id+1;

		int setCost;
		if(PlayInfor.Instance.hasbuyedTank()){
			// The id has already moved up, so this is the same next-level price that passed the
			// funds check.
			setCost=TankData.Instance.GetBuildingBuyCostById(id);
			// The panel is refilled for the new level. The unbought branch skips this and only
			// swaps the button sprite.
			InitData();
		}else{				
			// Restores the id, so setCost matches the purchase price checked above and the panel
			// keeps showing the same level.
			id=id-1;
			setCost=TankData.Instance.GetBuildingBuyCostById(id);
			updateButton.GetComponent<UISprite>().spriteName="updateButton_light";
			// Records that the tank is now owned, so the next press of the button takes the
			// upgrade path.
			PlayInfor.Instance.hasTankStatus(true);
		}
		// The balance charged is the one checked earlier, since costType was not recomputed after
		// the id changed.
		if(costType=="golden"){					
			PlayInfor.Instance.useGolden(setCost);
			// GameObject.Find only returns active objects, so the HUD label with this name must be
			// active in the scene or GetComponent throws.
			UILabel numberText = GameObject.Find("LblGoldNum").GetComponent<UILabel>();
			numberText.text = PlayInfor.Instance.getGolden().ToString();	
		}else{
			PlayInfor.Instance.useMoney(setCost);
			UILabel numberText = GameObject.Find("LblMoneyNum").GetComponent<UILabel>();
			numberText.text = PlayInfor.Instance.getMoney().ToString();
		}

		// Reports the id after the change (the new level when owned, the unchanged id on a first
		// purchase) with that id's tank name.
		AndroidUserDefineEvent.SendEvent("Building_Upgrade", id.ToString(), new string[]{"建筑名称", TankData.Instance.GetTankNameById(id)});
	}

	/// <summary>
	/// Inits the data.
	/// </summary>
	void InitData(){
		// The button sprite reflects ownership: upgrade when bought, buy when not.
		if(PlayInfor.Instance.hasbuyedTank()){
			updateButton.GetComponent<UISprite>().spriteName="updateButton_light";
		}else{
			updateButton.GetComponent<UISprite>().spriteName="buyButton_light";
		}

		// The level is the last digit: id 125 gives 5, and with max 5 the max-level branch runs.
		int maxLevel=TankData.Instance.GetBuildingMaxLevelById(id);
		int level = id%10;

		// At max level the upgrade panel is hidden, the button is locked and game touch is handed
		// back. It does not return, so the category panel below is still filled.
		if(level>=maxLevel){
			update_panel.SetActive(false);				
			updateButton.GetComponent<UISprite>().spriteName="finishUpdate2";
			updateButton.GetComponent<UISprite>().MakePixelPerfect();
			updateButton.GetComponent<BoxCollider>().enabled=false;
			TouchLayerControl.SetGameTouchWithDialog(true);
		}
		// Exactly one branch runs for ids inside these ranges; an id on a bound leaves every panel
		// inactive.
		if(id>110&&id<120){//主基地
			mainbuidling_panel.SetActive(true);
			MainBuildingData();
		}else if(id>120&&id<400){//攻击坦克
			attackbuidling_panel.SetActive(true);
			AttackBuildingData();
		}else if(id>400&&id<500){//矿车
			minebuidling_panel.SetActive(true);
			MineBuildingData();
		}else if(id>500&&id<600){//大炮
			canonbuidling_panel.SetActive(true);
			CanonBuildingData();
		}
	}


	/// <summary>
	/// Main building data.
	/// </summary>
	void MainBuildingData(){		
		// The result is a snapshot of the panel hierarchy, so children activated later in the loop
		// are not visited.
		Transform[] children=mainbuidling_panel.GetComponentsInChildren<Transform>();

		int maxLevel=TankData.Instance.GetBuildingMaxLevelById(id);

		// Unlike the other panels, the top id is fixed to the 110 series: max level 8 gives 118,
		// and the comparisons below treat 118 as the last level.
		int maxIndex=(110+maxLevel);

		// GetComponentsInChildren includes the panel itself and only active children. Each name branch
		// assumes the matching component (UISprite, UILabel or UISlider) exists on that child.
		for(int i=0;i<children.Length;i++){
			#region main bulding

			// Every branch below matches one child name and sets that child's UI from TankData. A
			// child whose name matches none is left as it is.
			if(children[i].name.Equals("building_sprite")){
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetBuildingSpriteNameById(id);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("upgrade")){
				// The white arrow marks max level and the yellow one marks a level still open.
				if(id==maxIndex){
					children[i].GetComponent<UISprite>().spriteName="arrow_up_white";
				}else{
					children[i].GetComponent<UISprite>().spriteName="arrow_up_yellow";
				}
			}else if(children[i].name.Equals("attacker_sprite")){
				// The preview sprites use the fixed ids 121 and 411, not the current id, so the
				// base panel always shows those two units.
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetTankSpriteNameById(121);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("minecar")){
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetTankSpriteNameById(411);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("cur_level")){							
				// At max level the current-level label is blanked and next_level shows the final
				// level in white, so one number sits before " / max".
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text=(id%10).ToString();
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}

			}else if(children[i].name.Equals("arrow_right")){
				if(id<maxIndex){
					children[i].GetComponent<UISprite>().enabled=true;
				}else{
					children[i].GetComponent<UISprite>().enabled=false;
				}
			}else if(children[i].name.Equals("next_level")){
				if(id<maxIndex){
					// Id 113 shows "4" as the next level.
					children[i].GetComponent<UILabel>().text= (id%10+1)+string.Empty;
				}else{
					children[i].GetComponent<UILabel>().text=(id%10)+string.Empty;
					children[i].GetComponent<UILabel>().color=Color.white;
					children[i].GetComponent<UILabel>().effectColor=Color.white;
				}
			#endregion main bulding 	
			}else if(children[i].name.Equals("max_level")){			
				// Follows the level labels: with max 8 this shows " / 8".
				children[i].GetComponent<UILabel>().text=" / "+TankData.Instance.GetBuildingMaxLevelById(id);
			#region dierce attacker 
			}else if(children[i].name.Equals("hp_pb_bg_increase")){			
				// The float casts keep the ratio fractional: HP 300 against a max-level HP of 600
				// fills half the bar.
				children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id)/(float)TankData.Instance.GetBuildingHpById(maxIndex);				
			}else if(children[i].name.Equals("next_hp_pb_bg_increase")){					
				if(id<maxIndex ){
					children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id+1)/(float)TankData.Instance.GetBuildingHpById(maxIndex);
				}else{
					// At max level no next step exists, so the next-level bar is full.
					children[i].GetComponent<UISlider>().value=1;
				}				
			}else if(children[i].name.Equals("init_mine_num")){				
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetInitMiningById(id).ToString();				
			}else if(children[i].name.Equals("next_init_mine_num")){				
				// A "+ n" gain is shown only below max and only when the next level is higher: 100
				// then 120 shows "+ 20", and equal values show nothing.
				if(id<maxIndex && TankData.Instance.GetInitMiningById(id+1)>TankData.Instance.GetInitMiningById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetInitMiningById(id+1)-TankData.Instance.GetInitMiningById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("max_mine_num")){				
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetMaxMiningById(id).ToString();				
			}else if(children[i].name.Equals("next_max_mine_num")){				
				if(id<maxIndex && TankData.Instance.GetMaxMiningById(id+1)>TankData.Instance.GetMaxMiningById(id)){					
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetMaxMiningById(id+1)-TankData.Instance.GetMaxMiningById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("attacker_num")){				
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetAttackTankNumById(id).ToString();	
			}else if(children[i].name.Equals("next_attacker_num")){				
				if(id<maxIndex&& TankData.Instance.GetAttackTankNumById(id+1)>TankData.Instance.GetAttackTankNumById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetAttackTankNumById(id+1)-TankData.Instance.GetAttackTankNumById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}	
			}else if(children[i].name.Equals("damage_pb_bg_increase")){					
				
				// These ratios are computed in whatever type the TankData getters return; the HP
				// bars cast to float.
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackById(id)/TankData.Instance.GetTankAttackById(maxIndex);
			}else if(children[i].name.Equals("next_damage_pb_bg_increase")){
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackById(id+1)/TankData.Instance.GetTankAttackById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("damage_speed_pb_bg_increase")){
				// The damage-speed bars are fixed at full whatever the id.
				children[i].GetComponent<UISlider>().value=1;
			}else if(children[i].name.Equals("next_damage_speed_pb_bg_increase")){
				children[i].GetComponent<UISlider>().value=1;
			}else if(children[i].name.Equals("speed_pb_bg_increase")){					
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankSpeedById(id)/TankData.Instance.GetTankSpeedById(maxIndex);
			}else if(children[i].name.Equals("next_speed_pb_bg_increase")){					
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankSpeedById(id+1)/TankData.Instance.GetTankSpeedById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("damage_range_pb_bg_increase")){					
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackRang(id)/TankData.Instance.GetTankAttackRang(maxIndex);
			}else if(children[i].name.Equals("next_damage_range_pb_bg_increase")){					
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackRang(id+1)/TankData.Instance.GetTankAttackRang(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			#endregion dierce attacker attrier 
			#region mine car attribute
			}else if(children[i].name.Equals("minecar_num")){					
				// The mine car rows use the same pattern as the attacker rows: current value, a "+
				// n" gain label and a bar scaled by the max-level value.
				children[i].GetComponent<UILabel>().text=(TankData.Instance.GetMiningTankNumById(id))+string.Empty;
			}else if(children[i].name.Equals("next_minecar_num")){					
				if(id<maxIndex && TankData.Instance.GetMiningTankNumById(id+1)>TankData.Instance.GetMiningTankNumById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetMiningTankNumById(id+1)-TankData.Instance.GetMiningTankNumById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("carrymine_num")){					
				children[i].GetComponent<UILabel>().text=(TankData.Instance.GetTankMineVolById(id))+string.Empty;
			}else if(children[i].name.Equals("next_carrymine_num")){					
				if(id<maxIndex && TankData.Instance.GetTankMineVolById(id+1)>TankData.Instance.GetTankMineVolById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetTankMineVolById(id+1)-TankData.Instance.GetTankMineVolById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("minecar_hp_pb_bg_increase")){					
				// As with the damage bars, the division follows the getters' return type.
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankHP(id)/TankData.Instance.GetMiningTankHP(maxIndex);
			}else if(children[i].name.Equals("next_minecar_hp_pb_bg_increase")){					
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankHP(id+1)/TankData.Instance.GetMiningTankHP(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("minecar_speed_pb_bg_increase")){					
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankSpeed(id)/TankData.Instance.GetMiningTankSpeed(maxIndex);
			}else if(children[i].name.Equals("next_minecar_speed_pb_bg_increase")){				
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankSpeed(id+1)/TankData.Instance.GetMiningTankSpeed(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}
			#endregion mine car attribute
		}
		// Moving the panel to the local origin is the last step, after every child is filled.
		mainbuidling_panel.transform.localPosition=new Vector3(0,0,0);		

	}

	/// <summary>
	/// Fills the attack panel the same way, but takes the top level from the id's own series rather
	/// than a fixed base.
	/// </summary>
	void AttackBuildingData(){	
		Transform[] children=attackbuidling_panel.GetComponentsInChildren<Transform>();

		int maxLevel=TankData.Instance.GetBuildingMaxLevelById(id);
		// The series base is the id with its last digit cut: id 234 with max 6 gives 230 + 6 =
		// 236.
		int maxIndex=(id/10)*10+maxLevel;

		for(int i=0;i<children.Length;i++){
			#region main bulding

			if(children[i].name.Equals("building_sprite")){
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetBuildingSpriteNameById(id);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("upgrade")){
				if(id==maxIndex){
					children[i].GetComponent<UISprite>().spriteName="arrow_up_white";
				}else{
					children[i].GetComponent<UISprite>().spriteName="arrow_up_yellow";
				}
			}else if(children[i].name.Equals("attacker_sprite")){
				// Unlike the main panel, this preview shows the sprite of the current tank id.
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetTankSpriteNameById(id);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("attack_perform")){			
				// The hundreds digit picks the bar sprite: id 234 gives "tankBar2" and id 125
				// gives "tankBar1".
				int performId=id/100;
				children[i].GetComponent<UISprite>().spriteName="tankBar"+performId;
			}else if(children[i].name.Equals("cur_level")){							
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text=(id%10).ToString();
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}				
			}else if(children[i].name.Equals("next_level")){
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text= (id%10+1)+string.Empty;
				}else{
					children[i].GetComponent<UILabel>().text=(id%10)+string.Empty;
					children[i].GetComponent<UILabel>().color=Color.white;
					children[i].GetComponent<UILabel>().effectColor=Color.white;
				}
			}else if(children[i].name.Equals("arrow_right")){
				if(id<maxIndex){
					children[i].GetComponent<UISprite>().enabled=true;
				}else{
					children[i].GetComponent<UISprite>().enabled=false;
				}
			#endregion main bulding 	
			}else if(children[i].name.Equals("max_level")){			
				children[i].GetComponent<UILabel>().text=" / "+TankData.Instance.GetBuildingMaxLevelById(id);
			#region dierce attacker 
			}else if(children[i].name.Equals("hp_pb_bg_increase")){			
				children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id)/(float)TankData.Instance.GetBuildingHpById(maxIndex);				
			}else if(children[i].name.Equals("next_hp_pb_bg_increase")){					
				if(id<maxIndex ){
					children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id+1)/(float)TankData.Instance.GetBuildingHpById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}				
			}else if(children[i].name.Equals("cost_mine_num")){				
				// Reads GetBuildingCostById, a different getter from the purchase price used in
				// Upgrade.
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetBuildingCostById(id).ToString();				
			}else if(children[i].name.Equals("attacker_num")){				
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetAttackTankNumById(id).ToString();	
			}else if(children[i].name.Equals("next_attacker_num")){				
				// Shows the gain in attackers for the next level, blank at max or when there is no
				// gain.
				if(id<maxIndex&& TankData.Instance.GetAttackTankNumById(id+1)>TankData.Instance.GetAttackTankNumById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetAttackTankNumById(id+1)-TankData.Instance.GetAttackTankNumById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}	
			}else if(children[i].name.Equals("damage_pb_bg_increase")){					
				
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackById(id)/TankData.Instance.GetTankAttackById(maxIndex);
			}else if(children[i].name.Equals("next_damage_pb_bg_increase")){
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackById(id+1)/TankData.Instance.GetTankAttackById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("damage_speed_pb_bg_increase")){
				// As in the main panel, both damage-speed bars are fixed at full.
				children[i].GetComponent<UISlider>().value=1;
			}else if(children[i].name.Equals("next_damage_speed_pb_bg_increase")){
				children[i].GetComponent<UISlider>().value=1;
			}else if(children[i].name.Equals("speed_pb_bg_increase")){					
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankSpeedById(id)/TankData.Instance.GetTankSpeedById(maxIndex);
			}else if(children[i].name.Equals("next_speed_pb_bg_increase")){					
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankSpeedById(id+1)/TankData.Instance.GetTankSpeedById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("damage_range_pb_bg_increase")){					
				// The range bar is the current range divided by the max-level range, in the
				// getter's own type.
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackRang(id)/TankData.Instance.GetTankAttackRang(maxIndex);
			}else if(children[i].name.Equals("next_damage_range_pb_bg_increase")){					
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetTankAttackRang(id+1)/TankData.Instance.GetTankAttackRang(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			#endregion dierce attacker attrier 
			}
		}
		// Moving the panel to the local origin comes after all children are set.
		attackbuidling_panel.transform.localPosition=new Vector3(0,0,0);
	}

	/// <summary>
	/// Fills the mine panel with the same name-driven scan and the same series-based top level as
	/// the attack panel.
	/// </summary>
	void MineBuildingData(){
		Transform[] children=minebuidling_panel.GetComponentsInChildren<Transform>();

		int maxLevel=TankData.Instance.GetBuildingMaxLevelById(id);
		// Id 412 with max 5 gives 415; levels below that show a next step.
		int maxIndex=(id/10)*10+maxLevel;

		for(int i=0;i<children.Length;i++){
			#region mine bulding

			if(children[i].name.Equals("building_sprite")){
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetBuildingSpriteNameById(id);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("upgrade")){
				if(id==maxIndex){
					children[i].GetComponent<UISprite>().spriteName="arrow_up_white";
				}else{
					children[i].GetComponent<UISprite>().spriteName="arrow_up_yellow";
				}
			}else if(children[i].name.Equals("minecar")){
				// Shows the sprite of the current mine car id.
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetTankSpriteNameById(id);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("cur_level")){							
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text=(id%10).ToString();
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("next_level")){
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text= (id%10+1)+string.Empty;
				}else{
					children[i].GetComponent<UILabel>().text=(id%10)+string.Empty;
					children[i].GetComponent<UILabel>().color=Color.white;
					children[i].GetComponent<UILabel>().effectColor=Color.white;
				}
			}else if(children[i].name.Equals("arrow_right")){
				if(id<maxIndex){
					children[i].GetComponent<UISprite>().enabled=true;
				}else{
					children[i].GetComponent<UISprite>().enabled=false;
				}
				#endregion mine bulding 	
			}else if(children[i].name.Equals("max_level")){			
				children[i].GetComponent<UILabel>().text=" / "+TankData.Instance.GetBuildingMaxLevelById(id);
				#region mine  
			}else if(children[i].name.Equals("hp_pb_bg_increase")){			
				children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id)/(float)TankData.Instance.GetBuildingHpById(maxIndex);				
			}else if(children[i].name.Equals("next_hp_pb_bg_increase")){					
				if(id<maxIndex ){
					children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id+1)/(float)TankData.Instance.GetBuildingHpById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}				
			}else if(children[i].name.Equals("cost_mine_num")){				
				// Same building-cost getter as the attack panel, not the purchase price.
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetBuildingCostById(id).ToString();				
			}else if(children[i].name.Equals("max_mine_num")){				
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetMaxMiningById(id).ToString();				
			}else if(children[i].name.Equals("next_max_mine_num")){				
				// A "+ n" gain appears only when the next level raises the maximum; at max level
				// the label is empty.
				if(id<maxIndex && TankData.Instance.GetMaxMiningById(id+1)>TankData.Instance.GetMaxMiningById(id)){					
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetMaxMiningById(id+1)-TankData.Instance.GetMaxMiningById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("minecar_num")){				
				children[i].GetComponent<UILabel>().text=(TankData.Instance.GetMiningTankNumById(id))+string.Empty;
			}else if(children[i].name.Equals("next_minecar_num")){				
				if(id<maxIndex && TankData.Instance.GetMiningTankNumById(id+1)>TankData.Instance.GetMiningTankNumById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetMiningTankNumById(id+1)-TankData.Instance.GetMiningTankNumById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("carrymine_num")){					
				children[i].GetComponent<UILabel>().text=(TankData.Instance.GetTankMineVolById(id))+string.Empty;
			}else if(children[i].name.Equals("next_carrymine_num")){					
				if(id<maxIndex && TankData.Instance.GetTankMineVolById(id+1)>TankData.Instance.GetTankMineVolById(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetTankMineVolById(id+1)-TankData.Instance.GetTankMineVolById(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("minecar_hp_pb_bg_increase")){					
				// The mine car HP and speed bars divide by the max-level value without the float
				// cast used for building HP.
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankHP(id)/TankData.Instance.GetMiningTankHP(maxIndex);
			}else if(children[i].name.Equals("next_minecar_hp_pb_bg_increase")){					
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankHP(id+1)/TankData.Instance.GetMiningTankHP(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("minecar_speed_pb_bg_increase")){					
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankSpeed(id)/TankData.Instance.GetMiningTankSpeed(maxIndex);
			}else if(children[i].name.Equals("next_minecar_speed_pb_bg_increase")){				
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetMiningTankSpeed(id+1)/TankData.Instance.GetMiningTankSpeed(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
				#endregion mine car 
			}
		}
		// Moving the panel to the local origin comes after the fill.
		minebuidling_panel.transform.localPosition=new Vector3(0,0,0);
	}

	/// <summary>
	/// Fills the cannon panel. It has no unit preview sprite and uses cooldown-based speed bars
	/// instead of range and movement bars.
	/// </summary>
	void CanonBuildingData(){
		Transform[] children=canonbuidling_panel.GetComponentsInChildren<Transform>();

		int maxLevel=TankData.Instance.GetBuildingMaxLevelById(id);
		// Id 503 with max 4 gives 504, so id 503 still shows a next level.
		int maxIndex=(id/10)*10+maxLevel;

		for(int i=0;i<children.Length;i++){
			#region canon bulding

			if(children[i].name.Equals("building_sprite")){
				children[i].GetComponent<UISprite>().spriteName=TankData.Instance.GetBuildingSpriteNameById(id);
				children[i].GetComponent<UISprite>().MakePixelPerfect();
			}else if(children[i].name.Equals("upgrade")){
				if(id==maxIndex){
					children[i].GetComponent<UISprite>().spriteName="arrow_up_white";
				}else{
					children[i].GetComponent<UISprite>().spriteName="arrow_up_yellow";
				}			
			}else if(children[i].name.Equals("cur_level")){							
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text=(id%10).ToString();
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("next_level")){
				if(id<maxIndex){
					children[i].GetComponent<UILabel>().text= (id%10+1)+string.Empty;
				}else{
					children[i].GetComponent<UILabel>().text=(id%10)+string.Empty;
					children[i].GetComponent<UILabel>().color=Color.white;
					children[i].GetComponent<UILabel>().effectColor=Color.white;
				}
			}else if(children[i].name.Equals("arrow_right")){
				if(id<maxIndex){
					children[i].GetComponent<UISprite>().enabled=true;
				}else{
					children[i].GetComponent<UISprite>().enabled=false;
				}
			#endregion canon bulding 	
			}else if(children[i].name.Equals("max_level")){			
				children[i].GetComponent<UILabel>().text=" / "+TankData.Instance.GetBuildingMaxLevelById(id);
			#region canon  
			}else if(children[i].name.Equals("hp_pb_bg_increase")){			
				children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id)/(float)TankData.Instance.GetBuildingHpById(maxIndex);				
			}else if(children[i].name.Equals("next_hp_pb_bg_increase")){					
				if(id<maxIndex ){
					children[i].GetComponent<UISlider>().value=(float)TankData.Instance.GetBuildingHpById(id+1)/(float)TankData.Instance.GetBuildingHpById(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}				
			}else if(children[i].name.Equals("cost_mine_num")){				
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetBuildingCostById(id).ToString();				
			}else if(children[i].name.Equals("canon_num")){				
				// Number of cannons at this level, with the next-level gain in the following
				// branch.
				children[i].GetComponent<UILabel>().text=TankData.Instance.GetCanonNum(id).ToString();				
			}else if(children[i].name.Equals("next_canon_num")){						
				if(id<maxIndex && TankData.Instance.GetCanonNum(id+1)>TankData.Instance.GetCanonNum(id)){
					children[i].GetComponent<UILabel>().text="+ "+(TankData.Instance.GetCanonNum(id+1)-TankData.Instance.GetCanonNum(id));
				}else{
					children[i].GetComponent<UILabel>().text=string.Empty;
				}
			}else if(children[i].name.Equals("damage_pb_bg_increase")){
				// The current damage divided by the max-level damage, in the getter's own type.
				children[i].GetComponent<UISlider>().value=TankData.Instance.GetCannonDamage(id)/TankData.Instance.GetCannonDamage(maxIndex);
			}else if(children[i].name.Equals("next_damage_pb_bg_increase")){
				if(id<maxIndex){
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetCannonDamage(id+1)/TankData.Instance.GetCannonDamage(maxIndex);
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}
			}else if(children[i].name.Equals("attack_speed_pb_bg_increase")){					
				// A max-level cooldown of exactly 1 makes the ratio the inverse of the current
				// cooldown. Otherwise max/current makes shorter cooldowns fill more, e.g. max 2
				// against current 4 gives 0.5.
				if(TankData.Instance.GetCannonCooldownTime(maxIndex)==1){
					children[i].GetComponent<UISlider>().value=1/TankData.Instance.GetCannonCooldownTime(id);
				}else{
					children[i].GetComponent<UISlider>().value=TankData.Instance.GetCannonCooldownTime(maxIndex)/TankData.Instance.GetCannonCooldownTime(id);
				}
				
			}else if(children[i].name.Equals("next_attack_speed_pb_bg_increase")){					

				// The "next" attack speed bar uses the next level's cooldown. At max level it is full.
				if(id<maxIndex){
					if(TankData.Instance.GetCannonCooldownTime(maxIndex)==1){
						children[i].GetComponent<UISlider>().value=1/TankData.Instance.GetCannonCooldownTime(id+1);
					}else{
						children[i].GetComponent<UISlider>().value=TankData.Instance.GetCannonCooldownTime(maxIndex)/TankData.Instance.GetCannonCooldownTime(id+1);
					}
				}else{
					children[i].GetComponent<UISlider>().value=1;
				}

				#endregion dierce attacker attrier 
			}
		}
		// The cannon panel is moved to the local origin only after its bars and labels are set.
		canonbuidling_panel.transform.localPosition=new Vector3(0,0,0);
	}

}
