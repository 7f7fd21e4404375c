/*
 * On start, shows the golden and money totals, then builds one bank entry per shop row that is not
 * of kind "Golden". Each entry is cloned from item_obj under item_parent and filled from ShopData,
 * and the UIGrid then lays the entries out.
 */
using UnityEngine;

public class InitBankData : MonoBehaviour {

	public Transform item_parent;
	public GameObject item_obj;

	public UILabel golden;
	public UILabel money;

	// Use this for initialization
	void Start () {
		golden.text = PlayInfor.Instance.getGolden().ToString();
		money.text = PlayInfor.Instance.getMoney().ToString();

		PlayInfor.Instance.initAllData ();
		int TotalItemNum = ShopData.Instance.GetDataRow ();

		InitItem (TotalItemNum);
	}

	/**
	 * 初始化物品列表
	 */
	void InitItem(int TotalItemNum)
	{
		// Shop ids run from 1 up to and including the row count.
		for (int i=1;i<= TotalItemNum;i++)
		{
			if(ShopData.Instance.GetKindById(i).CompareTo("Golden") == 0)
			{
				continue;
			}

			GameObject item = (GameObject)Instantiate(item_obj);
			
			// The clone's name carries its id as text, for example "3", which is the form BankBtn
			// turns back into an id with int.Parse.
			item.name = System.Convert.ToString(i);
			item.transform.parent = item_parent;
			item.transform.localScale = new Vector3(1, 1, 1);
			item.transform.localPosition = new Vector3(0,108,0);

			BankDataItem dat = item.GetComponent<BankDataItem>();

			dat.SetIcon( ShopData.Instance.GetIconPictureById(i) );
			dat.SetDescription( ShopData.Instance.GetMoneyById(i).ToString() );
			dat.SetButtonLabel( ShopData.Instance.GetCostById(i).ToString() );
			dat.id = i;

			item.SetActive(true);
		}

		// Reposition runs once, after all entries are added, and lays them out in the grid.
		item_parent.GetComponent<UIGrid> ().Reposition ();
	}
}
