/// <summary>
/// A message to a kart.
/// </summary>
public class Telegram
{
	public CarMessageType type;

	public Telegram(CarMessageType type)
	{
		this.type = type;
	}
}
