/*
 * Nine integer codes for where a banner sits on the screen, numbered 0 to 8 across three rows of
 * three.
 */
using UnityEngine;

public class AdUnionBannerPos {
	
	//Banner 相对于屏幕的位置
	
	public const int POS_LEFT_TOP = 0;
	public const int POS_MID_TOP = 1;
	public const int POS_RIGHT_TOP = 2;
	public const int POS_LEFT_MID = 3;
	public const int POS_MID_MID = 4;
	public const int POS_MID_RIGHT = 5;
	public const int POS_LEFT_BOTTOM = 6;
	public const int POS_MID_BOTTOM = 7;
	public const int POS_RIGHT_BOTTOM = 8;
}
