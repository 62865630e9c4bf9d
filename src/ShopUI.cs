/*
 * Runs the shop screen. Clicking one of eight entries sets choise_now from 1 to 8, shows only
 * word[choise_now-1] and puts that entry's price or state in the price label; OnBUYClick then acts
 * on choise_now. Entries 1 and 2 unlock items, 3 and 4 add item uses, and 5 to 8 raise upgrade
 * levels. Balances, levels and prices live in A_GameMessage. The coin label shows half of
 * Message_Coin, each check compares that half with the price, and each purchase removes twice the
 * price. RestPrice puts the price text back after a short message.
 */
using UnityEngine;
using System.Collections;

public class ShopUI : MonoBehaviour {
	
	public UILabel coins;
	
	public UILabel price;
	
	public GameObject lock1;
	
	public GameObject lock2;
	
	public UILabel dj_time;
	public UILabel dp_time;
	
	public UILabel ct_level;
	public UILabel wd_level;
	public UILabel jb_level;
	public UILabel rw_level;

	
	public GameObject[] word;
	
	/// <summary>
	/// Selected entry, counted from 1; word and price_Item are indexed by choise_now-1.
	/// </summary>
	private int choise_now;
	// Use this for initialization
	void initShop()
	{
		// OnEnable calls this every time the object is enabled, so opening the shop always resets
		// the selection to the first entry.
		choise_now=1;
		// Shown coins are half the stored amount, truncated; Message_Coin 1001 shows 500.
		coins.text=((int)(A_GameMessage.Message_Coin*(1/2.0f))).ToString();
		for(int i=0;i<word.Length;i++)
		{
			if(i==(choise_now-1))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		if(A_GameMessage.Item_1_IsUnLocked)
		{
			
			 lock1.active=false;	
			 price.text="OWNED";
		}
		else
		{
			// Until it is unlocked, the first item's price is shown. Item 2 only has its lock icon
			// hidden here.
			price.text=A_GameMessage.self.price_Item[0].ToString();
		}
		if(A_GameMessage.Item_2_IsUnLocked)
		{
			lock2.active=false;
		}
		dj_time.text=A_GameMessage.Items_Times[0].ToString();
		dp_time.text=A_GameMessage.Items_Times[1].ToString();
		
		ct_level.text="LV"+A_GameMessage.GetUp[0].ToString();
		wd_level.text="LV"+A_GameMessage.GetUp[1].ToString();
		jb_level.text="LV"+A_GameMessage.GetUp[2].ToString();
		// GetUp[3] advances in steps of 3, so the shown level is GetUp[3]/3; a value of 6 shows
		// LV2.
		rw_level.text="LV"+(A_GameMessage.GetUp[3]/3).ToString();
	}
	void OnEnable()
	{
		initShop();
	}
	/// <summary>
	/// Each On...Click handler selects its entry with the same loop. Exactly one word object stays
	/// active when word has at least choise_now items.
	/// </summary>
	void OnCZClick()
	{
		choise_now=1;
		for(int i=0;i<word.Length;i++)
		{
			if(i==(choise_now-1))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		if(A_GameMessage.Item_1_IsUnLocked)
		{
			 price.text="UnLocked ";
		}
		else
		{
			price.text=A_GameMessage.self.price_Item[0].ToString();
		}
	}
	void OnFTHJClick()
	{
		choise_now=2;
		for(int i=0;i<word.Length;i++)
		{
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		if(A_GameMessage.Item_2_IsUnLocked)
		{
			 price.text="UnLocked ";
		}
		else
		{
			price.text=A_GameMessage.self.price_Item[1].ToString();;
		}
	}
	void OnDJClick()
	{
		choise_now=3;
		for(int i=0;i<word.Length;i++)
		{
			
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		// Consumables have no owned state, so their price is always shown.
		price.text=A_GameMessage.self.price_Item[choise_now-1].ToString();
		;
	}
	void OnHJPClick()
	{
		choise_now=4;
		for(int i=0;i<word.Length;i++)
		{
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		price.text=A_GameMessage.self.price_Item[choise_now-1].ToString();
	}
	void OnCTClick()
	{
		choise_now=5;
		for(int i=0;i<word.Length;i++)
		{
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		// Levels 0 to 4 index the price_Up_1 table. At level 5 there is no next price, so MAX is
		// shown.
		if(A_GameMessage.GetUp[0]<5)
		{
			price.text=A_GameMessage.self.price_Up_1[A_GameMessage.GetUp[0]].ToString();
		}
		else
		{
			price.text="MAX";
		}
	}
	void OnWDClick()
	{
		choise_now=6;
		for(int i=0;i<word.Length;i++)
		{
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		if(A_GameMessage.GetUp[1]<5)
		{
			price.text=A_GameMessage.self.price_Up_2[A_GameMessage.GetUp[1]].ToString();
		}
		else
		{
			price.text="MAX";
		}
		
	}
	void OnX2Click()
	{
		choise_now=7;
		for(int i=0;i<word.Length;i++)
		{
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		if(A_GameMessage.GetUp[2]<5)
		{
			price.text=A_GameMessage.self.price_Up_3[A_GameMessage.GetUp[2]].ToString();
		}
		else
		{
			price.text="MAX";
		}
	}
	void OnMANClick()
	{
		choise_now=8;
		for(int i=0;i<word.Length;i++)
		{
			if((i==(choise_now-1)))
			{
				word[i].active=true;
			}
			else
			{
				word[i].active=false;
			}
		}
		// This upgrade caps at level 4 instead of 5, and its level comes from GetUp[3]/3.
		if(A_GameMessage.GetUp[3]/3<4)
		{
			price.text=A_GameMessage.self.price_Up_4[A_GameMessage.GetUp[3]/3].ToString();
		}
		else
		{
			price.text="MAX";
		}
	}
	
	void OnBUYClick()
	{
	
		// Acts on the entry chosen last. Because initShop sets 1 on every enable, a buy without
		// any click targets the first item.
		switch(choise_now)
		{
		
		
			case 1:	
			{
				if(A_GameMessage.Item_1_IsUnLocked==false)
				{
					// With Message_Coin 1000 and a price of 300: 500 >= 300, so 600 is deducted,
					// leaving 400 stored and 200 shown.
					if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Item[0])
					{
						A_GameMessage.Message_Coin-=A_GameMessage.self.price_Item[0]*2;						
						lock1.active=false;
						coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
						price.text="UnLocked";
						// The new balance and the unlock flag are persisted. SetMsg_1 receives 8
						// for this unlock, 9 for the second item and 10 to 13 for the four upgrade
						// levels.
						A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
						A_GameMessage.Item_1_IsUnLocked=true;
						A_GameMessage.self.SetMsg_1(8,"1");
					}
					else
					{
						// With too few coins, the label reads False for 0.3 seconds before
						// RestPrice restores the price.
						price.text="False";
						StartCoroutine("RestPrice",A_GameMessage.self.price_Item[0].ToString());
					}
				}
				else
				{
				
					price.text="UnLocked";
				}	
				break;
			}
				
			case 2:
				if(A_GameMessage.Item_2_IsUnLocked==false)
				{
					if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Item[1])
					{
						A_GameMessage.Message_Coin-=A_GameMessage.self.price_Item[1]*2;
						lock2.active=false;
						coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
						price.text="UnLocked";
						A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
						A_GameMessage.Item_2_IsUnLocked=true;
						A_GameMessage.self.SetMsg_1(9,"1");
						
					}
					else
					{
						price.text="False";
						StartCoroutine("RestPrice",A_GameMessage.self.price_Item[1].ToString());
					}
				}
				else
				{
					
					price.text="UnLocked";
				}			
				break;
			case 3:
			{
				if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Item[2])
				{
					A_GameMessage.Message_Coin-=A_GameMessage.self.price_Item[2]*2;
					// Consumables have no cap. Each buy adds one use and saves it through
					// SetItemTimes, with slot 1 for Items_Times[0].
					A_GameMessage.Items_Times[0]+=1;
					dj_time.text=A_GameMessage.Items_Times[0].ToString();
					coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
					A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
					A_GameMessage.self.SetItemTimes(1,A_GameMessage.Items_Times[0]);
					
				}
				else
				{
					price.text="False";
					StartCoroutine("RestPrice",A_GameMessage.self.price_Item[2].ToString());
				}	
				break;
			}
			case 4:
			
			{
				if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Item[3])
				{
					A_GameMessage.Message_Coin-=A_GameMessage.self.price_Item[3]*2;
					A_GameMessage.Items_Times[1]+=1;
					dp_time.text=A_GameMessage.Items_Times[1].ToString();
					coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
					A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
					A_GameMessage.self.SetItemTimes(2,A_GameMessage.Items_Times[1]);
				}
				else
				{
					price.text="False";
					StartCoroutine("RestPrice",A_GameMessage.self.price_Item[3].ToString());
				}	
				break;
			}
			
			case 5:
				// Upgrade cases first refuse at the cap. Otherwise the price is read at the
				// current level, which is also the index into price_Up_1.
				if(A_GameMessage.GetUp[0]>=5)
				{
					price.text="MAX";
				}
				else
				{
					if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Up_1[A_GameMessage.GetUp[0]])
					{
						A_GameMessage.Message_Coin-=A_GameMessage.self.price_Up_1[A_GameMessage.GetUp[0]]*2;
						// The level rises before the next price is read, so the label ends up
						// showing the cost of the following level, or MAX after level 5.
						A_GameMessage.GetUp[0]+=1;
						ct_level.text="LV"+(A_GameMessage.GetUp[0]);
						coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
				
						if(A_GameMessage.GetUp[0]<5)
						{						
							StartCoroutine("RestPrice",A_GameMessage.self.price_Up_1[A_GameMessage.GetUp[0]].ToString());
						}
						else
						{
							StartCoroutine("RestPrice","MAX");
						}
						A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
						A_GameMessage.self.SetMsg_1(10,A_GameMessage.GetUp[0].ToString());
					}
					else
					{
						price.text="False";
						// Restores the same price, since the level did not rise.
						StartCoroutine("RestPrice",A_GameMessage.self.price_Up_1[A_GameMessage.GetUp[0]].ToString());
					}	
				}
				break;
			case 6:
				if(A_GameMessage.GetUp[1]>=5)
				{
					price.text="MAX";
				}
				else
				{
					if(A_GameMessage.Message_Coin*0.5>=A_GameMessage.self.price_Up_2[A_GameMessage.GetUp[1]])
					{
						A_GameMessage.Message_Coin-=A_GameMessage.self.price_Up_2[A_GameMessage.GetUp[1]]*2;
						A_GameMessage.GetUp[1]+=1;
						wd_level.text="LV"+(A_GameMessage.GetUp[1]);
						coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
						
						if(A_GameMessage.GetUp[1]<5)
						{						
							StartCoroutine("RestPrice",A_GameMessage.self.price_Up_2[A_GameMessage.GetUp[1]].ToString());
						}
						else
						{
							StartCoroutine("RestPrice","MAX");
						}
						A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
						A_GameMessage.self.SetMsg_1(11,A_GameMessage.GetUp[1].ToString());
					}
					else
					{
						price.text="False";
						StartCoroutine("RestPrice",A_GameMessage.self.price_Up_2[A_GameMessage.GetUp[1]].ToString());
					}	
				}
				break;
			case 7:
				if(A_GameMessage.GetUp[2]>=5)
				{
					price.text="MAX";
				}
				else
				{
					if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Up_3[A_GameMessage.GetUp[2]])
					{
						A_GameMessage.Message_Coin-=A_GameMessage.self.price_Up_3[A_GameMessage.GetUp[2]]*2;
						A_GameMessage.GetUp[2]+=1;
						jb_level.text="LV"+(A_GameMessage.GetUp[2]);
						coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
						
						if(A_GameMessage.GetUp[2]<5)
						{						
							StartCoroutine("RestPrice",A_GameMessage.self.price_Up_3[A_GameMessage.GetUp[2]].ToString());
						}
						else
						{
							StartCoroutine("RestPrice","MAX");
						}
						A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
						A_GameMessage.self.SetMsg_1(12,A_GameMessage.GetUp[2].ToString());
					}
					else
					{
						price.text="False";
						StartCoroutine("RestPrice",A_GameMessage.self.price_Up_3[A_GameMessage.GetUp[2]].ToString());
					}	
				}
				break;
			case 8:
				if(A_GameMessage.GetUp[3]/3>=4)
				{
					price.text="MAX";
				}
				else
				{
					if(A_GameMessage.Message_Coin*0.5f>=A_GameMessage.self.price_Up_4[A_GameMessage.GetUp[3]/3])
					{
						A_GameMessage.Message_Coin-=A_GameMessage.self.price_Up_4[A_GameMessage.GetUp[3]/3]*2;
						// Adds 3 so that GetUp[3]/3 rises by one; 9 becomes 12, moving LV3 to LV4,
						// which is the cap.
						A_GameMessage.GetUp[3]+=3;
						rw_level.text="LV"+(A_GameMessage.GetUp[3]/3);
						coins.text=((int)(A_GameMessage.Message_Coin*0.5f)).ToString();
						
						if(A_GameMessage.GetUp[3]/3<4)
						{						
							StartCoroutine("RestPrice",
							A_GameMessage.self.price_Up_4[A_GameMessage.GetUp[3]/3].ToString());
						}
						else
						{
							StartCoroutine("RestPrice","MAX");
						}
						A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
						// Persists the raw GetUp[3], not the divided level.
						A_GameMessage.self.SetMsg_1(13,A_GameMessage.GetUp[3].ToString());
					}
					else
					{
						price.text="False";
						StartCoroutine("RestPrice",A_GameMessage.self.price_Up_4[A_GameMessage.GetUp[3]/3].ToString());
					}	
				}
				break;
			
		}
	}
	
	void OnPLAYClick()
	{
		SoundsManager.self.stopMainSounds();
		// The menu music is stopped before scene index 1 loads.
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Started by name so a string argument can be passed; after 0.3 seconds it sets the price
	/// label to str.
	/// </summary>
	IEnumerator RestPrice(string str)
	{
		yield return new WaitForSeconds(0.3f);
		price.text=str;
	}
}
