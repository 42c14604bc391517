/*
 * Holds the rank, name and time labels of one result row, which RecordWin fills in and colors.
 */
using UnityEngine;

public class RankRecord : MonoBehaviour 
{
	public UILabel rk;
	public UILabel name;
	public UILabel time;

	public bool isUser;
}
