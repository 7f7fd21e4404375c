/*
 * Holds references to one tank card's parts and provides setters that initAllTable uses while
 * building the card. Text goes to tk2dTextMesh components and images go to tk2dSprite names. Parts
 * are hidden by scaling them to zero rather than deactivating them, and no setter restores a zero
 * scale. isOpen decides whether the card is placed among the open cards or after them in the list.
 */
using UnityEngine;

public class itemScript : MonoBehaviour {

	public GameObject costObj;
	public GameObject detailInforObj;
	public GameObject levelObj;
	public GameObject levelBGObj;
	public GameObject nameObj;
	public GameObject spBuildSpriteObj;
	public GameObject spDecObj;
	public GameObject spDec2Obj;
	public GameObject spLockBarObj;
	public GameObject spLockSignObj;
	public GameObject spLockSign2Obj;
	public GameObject spMoneyBarObj;
	public GameObject spTankSpriteObj;
	public GameObject lockGLevelObj;
	public GameObject lockLevelObj;
	public bool isOpen;

	public void setOpen(bool hasOpen){
		isOpen = hasOpen;
	}

	public bool getOpen(){
		return isOpen;
	}

	public void setCost(string content){
		costObj.GetComponent<tk2dTextMesh>().text = content;
	}

	public void setBuildingNameLabel(string content){
		nameObj.GetComponent<tk2dTextMesh>().text = content;
	}

	public void setDetailInfor(string content){
		detailInforObj.GetComponent<tk2dTextMesh>().text = content;
	}

	public void setLevelLabel(string content){
		// Only "0" blanks the text and shrinks the level background. Any other string, including
		// "", is shown as given and leaves the background alone.
		if(content == "0"){
			levelObj.GetComponent<tk2dTextMesh>().text = "";
			levelBGObj.transform.localScale = new Vector3(0,0,0);
		}else{
			levelObj.GetComponent<tk2dTextMesh>().text = content;
		}
	}

	public void setSpBuildBg(string spName){
		spBuildSpriteObj.GetComponent<tk2dSprite>().SetSprite(spName);
	}

	public void setSpDec(string spName){
		// The string "null" means hide the decoration; any other value is a sprite name.
		if(spName == "null"){
			spDecObj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
		}else{
			spDecObj.GetComponent<tk2dSprite>().SetSprite(spName);
		}
	}

	public void setSpDec2(string spName){
		spDec2Obj.GetComponent<tk2dSprite>().SetSprite(spName);
	}

	public void setLockBar(bool isShow){
		// Only hiding is handled, so passing true leaves the bar as it is.
		if(isShow == false){
			spLockBarObj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
		}

	}

	public void setLockSig(bool isShow,int level){
		// Hiding shrinks both the sign and its level text. Showing only writes the level, and the
		// sign keeps its current scale.
		if(isShow == false){      
			spLockSignObj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
			lockLevelObj.GetComponent<tk2dTextMesh>().scale = new Vector3(0,0,0);
		}else{
			lockLevelObj.GetComponent<tk2dTextMesh>().text = ""+level;
		}

	}

	public void setLockSig2(bool isShow,int gLevel){
		if(isShow == false){
			spLockSign2Obj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
			lockGLevelObj.GetComponent<tk2dTextMesh>().scale = new Vector3(0,0,0);
		}else{
			lockGLevelObj.GetComponent<tk2dTextMesh>().text = ""+gLevel;
		}
		
	}

	public void setBuyBar(string spName){
		spMoneyBarObj.GetComponent<tk2dSprite>().SetSprite(spName);
	}

	public void setSpTank(string spName){
		if(spName == "null"){
			spTankSpriteObj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
		}else{
			spTankSpriteObj.GetComponent<tk2dSprite>().SetSprite(spName);
		}
	}
}
