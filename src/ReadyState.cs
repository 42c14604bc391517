/*
 * An AI state that stops the player on entry and does nothing per frame until a Go message
 * arrives, which triggers the StartRacing transition.
 */
using UnityEngine;

public class ReadyState : FSMState
{
	public ReadyState(AIPlayer aiPlayer)
		: base(aiPlayer)
	{
		stateID = StateID.Ready;
	}
	
	public override void DoBeforeEntering()
	{
		aiPlayer.StopMove();
	}

	public override void Reason()
	{
		
	}
	
	public override void Act()
	{
		
	}
	public override void OnMessage(Telegram gram)
	{
		switch(gram.type){
			case CarMessageType.Go:
				MyDebug.Log("Message Go!");
				aiPlayer.SetTransition(Transition.StartRacing);	
				break ;
		}
	}
}
