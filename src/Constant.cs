/*
 * Integer codes compared against Player.gameState by other scripts, plus a code for the magnet
 * prop.
 */
using UnityEngine;

public class Constant
{
	public static int State_CutLife = -1; 
	public static int State_Normal = 1; //普通行驶
	public static int State_Gameover = 2; //游戏结束
	public static int State_Ready = 3; // 怠速状态
	public static int State_Loding = 4; //Loding状态
	public static int State_Select = 5; //教程状态
	public static int State_Main = 6; //菜单状态
	public static int State_Score = 7;//积分状态
	public static int State_Pause = 0;//暂停

	public static int Play_Props_Magnet = 53;
}
