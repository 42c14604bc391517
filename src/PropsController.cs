using UnityEngine;

/// <summary>
/// A kart's props: the one it holds and how many, using it, and the effect of another kart's
/// prop on it. The player uses a prop with the display's button; an AI kart a moment after it
/// picks one up. Shield, invincibility and invisibility block attacks.
/// </summary>
public class PropsController : MonoBehaviour
{
	/// <summary>Seconds an AI kart waits before using a prop.</summary>
	public float aiUseDelay = 1.5f;
	/// <summary>Square of the distance at which an invincible kart bumps the karts around it.</summary>
	public float bumpDistSq = 9f;

	public PropType currentProp;
	public int numberOfProp;
	/// <summary>A speed-up's extra speed in metres a second; CarSetUp sets it.</summary>
	public float n2oSpeed;

	private CarTools tools;
	private CarController controller;
	private float boost = 1f;
	private float slow = 1f;
	private bool shield;
	private bool invincible;
	private bool invisible;
	private GameObject guard;

	void Awake()
	{
		tools = GetComponent<CarTools>();
		controller = GetComponent<CarController>();
	}

	bool IsPlayer()
	{
		return controller.isUserControl;
	}

	/// <summary>A prop point's gift: mines and bananas come two at a time.</summary>
	public void GetProp(PropType type)
	{
		currentProp = type;
		numberOfProp = type == PropType.Mine || type == PropType.banana ? 2 : 1;
		if (!IsPlayer())
		{
			Invoke("Use", aiUseDelay);
		}
	}

	/// <summary>Uses one of the props held.</summary>
	public void Use()
	{
		if (currentProp == PropType.NULL)
		{
			return;
		}
		if (tools.isDead)
		{
			if (!IsPlayer())
			{
				Invoke("Use", aiUseDelay);
			}
			return;
		}
		PropType type = currentProp;
		numberOfProp--;
		if (numberOfProp <= 0)
		{
			currentProp = PropType.NULL;
			numberOfProp = 0;
		}
		else if (!IsPlayer())
		{
			Invoke("Use", aiUseDelay);
		}
		UseProp(type);
	}

	public void UseProp(PropType type)
	{
		if (IsPlayer())
		{
			AudioManager.Instance.PlayPropSfx(type);
		}
		PropsSystem props = PropsSystem.Instance;
		switch (type)
		{
			case PropType.SpeedUpItem:
				SpeedUp(false);
				break;
			case PropType.InvincibleSpeedUp:
				SpeedUp(true);
				break;
			case PropType.Shield:
				shield = true;
				Guard(props.GetShield());
				CancelInvoke("EndShield");
				Invoke("EndShield", props.shieldTime);
				break;
			case PropType.Invisible:
				invisible = true;
				tools.SetTransparent();
				tools.SetLayer(CarTools.LAYER_STEALTH);
				Guard(props.GetNinjutsu());
				CancelInvoke("EndInvisible");
				Invoke("EndInvisible", props.ninjutsuTime);
				break;
			case PropType.SimpleMissile:
				Attack(type, Front(), props.GetSimpleMissile());
				break;
			case PropType.SeekerMissile:
				Attack(type, First(), props.GetSeekerMissile());
				break;
			case PropType.UFO:
				Attack(type, First(), props.GetUFO());
				break;
			case PropType.Lightning:
				Attack(type, FrontAll(), props.GetLightning());
				break;
			case PropType.ink:
				Attack(type, FrontAll(), null);
				break;
			case PropType.Charm:
			case PropType.Balloon:
			case PropType.Robber:
				Attack(type, Front(), null);
				break;
			case PropType.Mine:
				Drop(props.GetMine()).GetComponent<Mine>().owner = gameObject;
				break;
			case PropType.banana:
				Drop(props.GetBanana()).GetComponent<Banana>().owner = gameObject;
				break;
			case PropType.RoadBlock:
				Drop(props.GetRoadBlock()).GetComponent<RoadBlock>().owner = gameObject;
				break;
		}
	}

	bool Racing()
	{
		return CarsManager.Instance.carsNumber > 1;
	}

	GameObject[] Front()
	{
		GameObject car = Racing() ? CarsManager.Instance.GetFrontCar(gameObject) : null;
		return car ? new GameObject[] { car } : new GameObject[0];
	}

	GameObject[] First()
	{
		GameObject car = Racing() ? CarsManager.Instance.GetFirstCar() : null;
		return car && car != gameObject ? new GameObject[] { car } : new GameObject[0];
	}

	/// <summary>The karts ranked ahead that are still racing.</summary>
	GameObject[] FrontAll()
	{
		GameObject[] cars = Racing() ? CarsManager.Instance.GetFrontAllCars(gameObject) : null;
		return cars == null ? new GameObject[0] : cars;
	}

	void Attack(PropType type, GameObject[] targets, GameObject effect)
	{
		if (effect)
		{
			effect.transform.position = targets.Length > 0 ? targets[0].transform.position : transform.position;
		}
		if (targets.Length == 0)
		{
			return;
		}
		if (IsPlayer())
		{
			GameManager.Instance.ShowUserAttackMessage(type, targets);
		}
		foreach (GameObject target in targets)
		{
			target.GetComponent<PropsController>().OnPropAttack(type, gameObject);
		}
	}

	/// <summary>Leaves a mine, banana or road block on the track behind the kart.</summary>
	GameObject Drop(GameObject obj)
	{
		obj.transform.position = transform.position - transform.forward * 3f;
		return obj;
	}

	/// <summary>The effect on this kart of a prop that another kart, or its own mine or banana, hit it with.</summary>
	public void OnPropAttack(PropType type, GameObject from)
	{
		if (tools.isDead || shield || invincible || invisible)
		{
			return;
		}
		if (IsPlayer() && from)
		{
			if (from != gameObject)
			{
				GameManager.Instance.ShowUnderAttackMessage(from, type);
			}
			else if (type == PropType.Mine || type == PropType.banana)
			{
				GameManager.Instance.BoomrangMessage(type);
			}
		}
		PropsSystem props = PropsSystem.Instance;
		switch (type)
		{
			case PropType.SimpleMissile:
			case PropType.SeekerMissile:
			case PropType.Mine:
				if (IsPlayer() || (from && from.GetComponent<CarController>().isUserControl))
				{
					AudioManager.Instance.PlayBloom();
				}
				tools.BlewUp();
				break;
			case PropType.banana:
				tools.OnBanana();
				Follow(props.GetStar(), 3f);
				break;
			case PropType.UFO:
				Slow(0.1f, props.UFOTime);
				break;
			case PropType.Lightning:
				Slow(0.5f, props.lightningTime);
				Follow(props.GetElectricity(), props.lightningTime);
				break;
			case PropType.Charm:
				Slow(0.5f, props.charmTime);
				Follow(props.GetCharm(), props.charmTime);
				break;
			case PropType.ink:
				Slow(0.7f, props.charmTime);
				Follow(props.GetFaintYellow(), props.charmTime);
				break;
			case PropType.Balloon:
				Slow(0.1f, 3f);
				Follow(props.GetBalloon(), 3f);
				break;
			case PropType.RoadBlock:
				Slow(0.1f, 1.5f);
				break;
			case PropType.Robber:
				if (currentProp != PropType.NULL && from)
				{
					PropsController robber = from.GetComponent<PropsController>();
					robber.currentProp = currentProp;
					robber.numberOfProp = numberOfProp;
					currentProp = PropType.NULL;
					numberOfProp = 0;
				}
				break;
		}
	}

	void Follow(GameObject effect, float time)
	{
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.up;
		Destroy(effect, time);
	}

	void Guard(GameObject effect)
	{
		if (guard)
		{
			Destroy(guard);
		}
		guard = effect;
		guard.transform.parent = transform;
		guard.transform.localPosition = Vector3.zero;
	}

	void EndGuard()
	{
		if (guard && !shield && !invincible)
		{
			Destroy(guard);
		}
	}

	void SpeedUp(bool invincibleToo)
	{
		boost = (controller.maxSpeed + n2oSpeed) / controller.maxSpeed;
		Apply();
		tools.EnableFire(true);
		if (invincibleToo)
		{
			invincible = true;
			Guard(PropsSystem.Instance.GetInvincible());
			InvokeRepeating("Bump", 0f, 0.2f);
		}
		CancelInvoke("EndSpeedUp");
		Invoke("EndSpeedUp", PropsSystem.Instance.speedUpTime);
	}

	void EndSpeedUp()
	{
		boost = 1f;
		Apply();
		tools.DisableFire(true);
		invincible = false;
		CancelInvoke("Bump");
		EndGuard();
	}

	/// <summary>An invincible kart spins out the karts it runs into.</summary>
	void Bump()
	{
		GameObject[] around = CarsManager.Instance.GetAroundCars(gameObject, bumpDistSq);
		if (around == null)
		{
			return;
		}
		foreach (GameObject car in around)
		{
			car.GetComponent<PropsController>().OnPropAttack(PropType.banana, gameObject);
		}
	}

	void EndShield()
	{
		shield = false;
		EndGuard();
	}

	void EndInvisible()
	{
		invisible = false;
		tools.ResetMat();
		tools.SetDefaultLayer();
		EndGuard();
	}

	void Slow(float factor, float time)
	{
		slow = factor;
		Apply();
		CancelInvoke("EndSlow");
		Invoke("EndSlow", time);
	}

	void EndSlow()
	{
		slow = 1f;
		Apply();
	}

	void Apply()
	{
		controller.speedFactor = boost * slow;
	}

	public void OnDead()
	{
		EndSlow();
	}
}
