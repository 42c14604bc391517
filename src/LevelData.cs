/*
 * Serializable row for one level: scene, path, game type, laps, star rewards, AI cars and the
 * stars needed to unlock it.
 */
using System;

[Serializable]
public class LevelData{

	public int id;
	public int scene;
	public int path;
	public GameType gameType;
	
	public int lap;
	
	public int reward1;
	public int reward2;
	public int reward3;
	public int[] drops;

	public int[] cars;
	public int[] carsLevel;
	public int[] characters;

	public int star;
}
