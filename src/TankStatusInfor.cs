using UnityEngine;

/*record  the tank status, which tank is bought, or not bought, or unseen, this will be use in tank lock ui */
public class TankStatusInfor : MonoBehaviour {

	private static TankStatusInfor instance = null;
	public static TankStatusInfor Instance
	{
		get 
		{
			if (instance == null)
			{
				/*dynamic create instance*/	
				GameObject temp = new GameObject("TankStatusInfor");
				DontDestroyOnLoad(temp);
				instance=temp.AddComponent<TankStatusInfor>();
				// The first-run defaults must be written before readTankStatus loads them back.
				instance.InitFirstTime();
				instance.initTankStatus();
			}
			return instance;
		}

	}

	private string IsTankFirstStr="TankFirstInit";
	private bool InitFirstTime()
	{
		// A stored 0 means the first-run defaults have not been written yet.
		int number=DesCode.GetInt(IsTankFirstStr);
		if(number==0)
		{
			initTankStatusAtFirstTime();
			DesCode.SetInt(IsTankFirstStr,1);
			return true;
		}
		return false;
		/*only ured at the first time ,and sotre all info*/
	}

	/// <summary>
	/// num_kind gives the number of kinds in each of the 5 groups; the tank arrays are 5x6, so a
	/// kind index must stay below num_kind of its group.
	/// </summary>
	private int[] num_kind={6,5,5,5,4};
	private int [,] tank=new int[5,6];
	private int[,] is_first_time_show = new int[5,6];
	private string basic_name_str="status";//5 group, , 6 sunshine tank , this is the total number of time buy the sunshine tank,
	private string show_str="show";
	
	
	private bool is_first_init = false;
	private int  pre_Group_index = 0;// the current select buy tank group ,
	private int  pre_Kind_index = 0;// the current selct buy tank kind ,basically call it kind = 1 

    public void initTankStatus()
	{
		readTankStatus();
	}

	/*set all the tank's status to locked except the first one,this is the first init value, if enter this ,*/
	public void initTankStatusAtFirstTime()
	{
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<num_kind[i];j++)
			{
				tank[i,j]=0;
				is_first_time_show[i,j]=1;
			}
		}
		//the sunshine tank is the free gift at the fisrt time , init to 1
		tank[0,0]=1;
		is_first_time_show[0,0]=0;

		saveAllTankStatus();
	}

	public void saveAllTankStatus()
	{
		string name_str;
		string show_name_str;
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<num_kind[i];j++)
			{
                // The key is the prefix plus the zero-based group and kind indices; for example,
                // group 1 and kind 2 gives "status12".
                name_str=basic_name_str+i+j;
                show_name_str=show_str+i+j;

                DesCode.SetInt(name_str,tank[i,j]);
                DesCode.SetInt(show_name_str,is_first_time_show[i,j]);

			}

		}
	}

	/*just save one name*/
	private void saveTankStatus(int group_index,int kind_index)
	{
		// Public callers use one-based indices; storage keys and arrays are zero-based.
		group_index -= 1;
		kind_index -= 1;
		string name_str=basic_name_str+group_index+kind_index;
        DesCode.SetInt(name_str, tank[group_index, kind_index]);
	}

	public void readTankStatus()
	{
		string name_str;
		string show_name_str;
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<num_kind[i];j++)
			{
                name_str = basic_name_str + i + j;
                show_name_str = show_str + i + j;
                tank[i, j] = DesCode.GetInt(name_str);
                is_first_time_show[i, j] = DesCode.GetInt(show_name_str);
			}
		}

	}

	public void setGroupAndKind(int group_index,int kind_index)
	{
		pre_Group_index = group_index;
		pre_Kind_index = kind_index;
	}

	public int getTankStatus(int group_index,int kind_index)
	{
		return tank[group_index-1,kind_index-1];
	}
  
	public void setTankStatus(int group_index,int kind_index,int level)
	{
		tank[group_index-1,kind_index-1] = level;
		saveTankStatus(group_index,kind_index);
	}

	public bool IsAllTankNotBuy()
	{
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<num_kind[i];j++)
			{
				if(i==0 && j==0)
				{
					continue;
				}
				if(tank[i,j]>=1)
				{
					return false;
				}
			}
		}
		return true;

	}

	//runs when show show  in mail panel, when upgrade from 0 level to 1 level
	public void updateTankStatus(int id)
	{
		// The id is encoded as group*100 + kind*10 + level; for example, 231 gives group 2 and
		// kind 3.
		int group_index=id/100;
		int kind_index=(id%100)/10;

		if(PlayInfor.Instance.hasbuyedTank())
		{
            tank[group_index - 1, kind_index - 1] ++;
		}
		else
		{
			tank[group_index-1,kind_index-1] = 1;
		}
		saveTankStatus(group_index,kind_index);

	}

	/*when buys ,currently */
	public bool updateTankStatus()
	{
		int group_index=pre_Group_index;
		int kind_index=pre_Kind_index;
		int cur_level=tank[group_index-1,kind_index-1];
		if(cur_level==0)
		{
		  tank[group_index-1,kind_index-1]+=1;
          saveTankStatus(group_index, kind_index);
			return true;
		}
		// The max-level lookup uses the same id encoding with the current level in the units
		// digit.
		int max_level=TankData.Instance.GetBuildingMaxLevelById(group_index*100+kind_index*10+cur_level);
		if(cur_level==max_level)
		{
			return false;
		}

		tank[group_index-1,kind_index-1]+=1;
        saveTankStatus(group_index, kind_index);
		return true;

	}

	public bool GetIsFirstShow(int group_index,int kind_index)
	{
		return is_first_time_show[group_index-1,kind_index-1]==1;
	}


    


	public void SaveHasShow(int group_index,int kind_index)
	{
	    is_first_time_show[group_index-1,kind_index-1]=0;
        // Only this one flag is written, so the other show flags are left untouched in storage.
        DesCode.SetInt(show_str + (group_index - 1) + (kind_index - 1), 0);
	}


	
}
