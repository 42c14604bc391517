/// <summary>
/// One state of an AI kart.
/// </summary>
public abstract class FSMState
{
	protected StateID stateID;
	protected AIPlayer aiPlayer;

	protected FSMState(AIPlayer aiPlayer)
	{
		this.aiPlayer = aiPlayer;
	}

	public virtual void DoBeforeEntering() { }

	public abstract void Reason();

	public abstract void Act();

	public abstract void OnMessage(Telegram gram);
}
