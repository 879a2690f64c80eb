/*
 * Shared enumerations for UI screens, game phases, difficulty, coin values, skills, fire types,
 * plane states and enemy flight paths. Other scripts read them through static fields:
 * SoundBackground switches on UIManager.UIStated, and the hazard and texture scripts run only
 * while Master.gameState is Running.
 */
using UnityEngine;

//GameState
// 游戏的状态
//Freshman
//玩家死亡状态
//lostPlaneLife
//lostPlaneHealth
//seeAD
// 看广告 状态
//Exit
//退出游戏
public enum UIState { MainMenu, SelectLevel, SelectPlane, SelectPlane1, Loading, GameRun, GamePause, GameStore, ScoreStatistics, GameOver, HighScore, Info, Freshman, levelLuck,lostPlaneLife,lostPlaneHealth,exit,ad };
/// <summary>
/// Running is the only value these files test; any other value halts the per-frame work in the
/// animation and hazard scripts.
/// </summary>
public enum GameState { Ready, Running, Pause, LevelOver, GameOver };
public enum GameLevel { easy, normal, hard }		//游戏的级别
/// <summary>
/// Each member has an explicit value equal to the number in its name, so (int)GoldValue.Value30
/// yields 30.
/// </summary>
public enum GoldValue { Value10 = 10, Value20 = 20, Value30 = 30, Value40 = 40, Value50 = 50, Value60 = 60, Value70 = 70, Value80 = 80, Value90 = 90,Value100 = 100 }; //金币的价值

//技能
//DeathWarrant 战争之神
//ElectronicInterference 电子干扰
//Fission 裂变
//SelfHealing 自愈
//Shield 护盾
public enum SkillName { DeathWarrant, ElectronicInterference, Fission, SelfHealing, Shield };

public enum PowerType { FIRETYPE_LINE, FIRETYPE_SECTOR, FIRST, COMPREHENSIVE, NULL };

/// <summary>
/// No values are declared, so members number from 0 in the order listed.
/// </summary>
public enum PlaneState { PlaneNull, PlaneBirth, PlaneIntoScreen, PlaneInvincible, PlaneWar, PlaneDead, PlaneDeadNull, PlaneShield };		//飞机状态

public enum CarrierPlanePaht{ Down, Left, Right };

public enum PLANETYPE{HELICOPTER} //敌人飞机种类 

public enum PLANEPATH{ABOVE, LEfT, LEfT1, RIGHT, BELOW, RIGHT1}			//移动方式		//敌人飞机航线 

public enum PATH {DOWNWARD, DOWNWARD1, UP_ARC, LEFT_ARC, RIGHT_ARC, DOWNWARD_ROTATE, DOWNWARD_ROTATE1, X_ROTATE_RIGHT, X_ROTATE_RIGHT1, X_ROTATE_LEFT, X_ROTATE_LEFT1, UP_S, 
                    SCREEN_CIRCLE_RIGHT, SCREEN_CIRCLE_LEFT, LEFT, RIGHT, MIDDLE_LEFT, MIDDLE_RIGHT, LEFT_UP_RIGHT_DOWN, RIGHT_UP_LEFT_DOWN,
                    ROW_LEFT_RIGHT, ROW_RIGHT_LEFT, X_ROTATE, LEFT_ARC_UP, RIGHT_ARC_UP, DOWNWARD2, DOWNWARD3, DOWNWARD4, DOWN_ARC, DOWN_UP_DOWN, HELICOPTER};//敌人飞机路线

public enum type{maxpower, fensheng, daodan, wudi};
public enum Way{ordinary, isFlower, pingpang};
