using System;

/// <summary>
/// State shared across scenes; statics outlive a scene load. Levels are numbered from 0 to TotalLevels.
/// </summary>
public class GameConstants {

	public static int TotalLevels = 12;
	public static int currentLevel;
	public static int currentRobot;
	public static bool PlayLevel;
	public static bool isWatchVideoLevel;
	public static bool TakeToSs;
	public static bool takeToMm;
	public static bool addCoins;
	public static bool adjustTimer;
	public static long gameStartTime;
	public static TimeSpan difference;
}
