/*
 * Plain record of a name, coin total, class rank and global rank.
 */
using UnityEngine;

public class Top10Row {

	public string name;
	public int coins;
	public int classRank;
	public int globalRank;
	
}
