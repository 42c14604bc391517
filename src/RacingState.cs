/// <summary>
/// An AI kart racing: it drives for its target waypoint until the race ends.
/// </summary>
public class RacingState : FSMState
{
	public RacingState(AIPlayer aiPlayer)
		: base(aiPlayer)
	{
		stateID = StateID.Racing;
	}

	public override void Reason()
	{
	}

	public override void Act()
	{
		aiPlayer.DriveToTarget();
	}

	public override void OnMessage(Telegram gram)
	{
	}
}
