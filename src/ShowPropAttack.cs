using UnityEngine;

/// <summary>
/// The player's attack messages.
/// </summary>
public class ShowPropAttack : MonoBehaviour
{
	public void ShowUserAttackMessage(PropType prop, CharacterName[] targets) { }
	public void ShowUnderAttackMessage(CharacterName from, PropType prop) { }
	public void BoomrangMessage(PropType prop) { }
}
