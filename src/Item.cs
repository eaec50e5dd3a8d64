/*
 * Base pickup that drifts down the play field each frame, is pulled toward the player once a
 * magnet condition holds, and returns to the item pool when absorbed or when it passes z 2. Init
 * must run on each spawn to set the position, give a random starting velocity and clear the magnet
 * flag. Update then moves the stored position and copies it to the transform. Subclasses override
 * Absorb to decide what the player gains.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	protected const float vx = 0.25f;
	protected const float acceleration = 1.0f;	//가속도
	
	public ItemType type;
	public float rotateAngleVel;
	
	protected Transform tm;
	/// <summary>
	/// Once set, this stays true until the next Init, so a pulled item keeps homing.
	/// </summary>
	protected bool inMagnet;
	
	private static readonly float ItemPositionMinX = -1.1f;
	private static readonly float ItemPositionMaxX = 1.1f;
	
	protected Vector3 velocity = Vector3.zero;
	/// <summary>
	/// Update moves this stored position and writes it to the transform, and the distance to the
	/// player is measured from it.
	/// </summary>
	protected Vector3 position = Vector3.zero;

	protected void Start()
	{
		tm = this.transform;
	}
	
	protected virtual void Update()
	{
		if (PatternManager.Instance.NowPause)
			return;
		
		float deltaTime = Time.deltaTime;
		
		if (tm.position.z > 2.0f)
		{
			velocity.Set(0, 0, 0);
			PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Despawn(tm);
		}
		
		Vector3 velocityToPlayer = Player.Instance.transform.position - position;
		float sqrLength = velocityToPlayer.sqrMagnitude;
		
		if (inMagnet)
		{
			velocityToPlayer.Normalize();
			
			float speed;
			
			if (Player.Instance.Passive.FullMagnet)
			{
				speed = 8.0f;
			}
			else
			{
				// The squared length of the current velocity becomes the new speed, which then
				// rises 10 percent per frame, kept between 1 and 8. From a velocity of length 1,
				// the speeds run 1.1, then 1.331, and so on.
				speed = velocity.sqrMagnitude;
				if (speed < 1.0f)
					speed = 1.0f;
				
				speed *= 1.1f;
				if (speed > 8.0f) speed = 8.0f;
			}
				
			
			velocity = speed * velocityToPlayer;
		}
		else if (Player.Instance.OnMagnet && Player.Instance.Passive.FullMagnet)
		{
			inMagnet = true;
		}
		else if (Player.Instance.OnMagnet && sqrLength < 2.4f) // 마그넷 켜지면 일정 범위 들어왔을때 끌림
			inMagnet = true;
		else if (sqrLength < 0.2f)
			inMagnet = true;
		else
		{
			velocity.z += acceleration * deltaTime;
		}
		
		// Within about 0.26 units of the player, the item is absorbed and despawned in the same
		// frame.
		if (sqrLength < 0.07f)
		{
			Absorb();
			PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Despawn(tm);
		}
		else
		{
			position += velocity * deltaTime;
			
			// Keeps x within -1.1 to 1.1 and turns the x velocity inward, so the item bounces off
			// the sides.
			if (position.x < ItemPositionMinX)
			{
				position.x = ItemPositionMinX;
				velocity.x = Mathf.Abs(velocity.x);
			}
			else if (position.x > ItemPositionMaxX)
			{
				position.x = ItemPositionMaxX;
				velocity.x = -Mathf.Abs(velocity.x);
			}
			
			tm.position = position;
		}
		
		tm.Rotate(0, rotateAngleVel * deltaTime, 0);
	}
	
	public virtual void Init(Vector3 position, Vector3 velOffset)
	{
		// Init can run before Start on a newly spawned object, so the transform is cached here
		// too.
		if (tm == null)
		{
			tm = this.transform;
		}
		
		this.position = position;
		this.position.y = 0;
		tm.position = this.position;

		// Sideways speed falls in -0.25 to 0.25 and forward speed in -1 to 0.2, then velOffset is
		// added.
		velocity.Set(UnityEngine.Random.Range(-vx, vx), 0, UnityEngine.Random.Range(-1.0f, 0.2f));
		velocity += velOffset;
		
		inMagnet = false;
	}
	
	protected virtual void Absorb()
	{
		if (type != ItemType.Coin)
			Player.Instance.GetItem(type);
		
		velocity.Set(0, 0, 0);
	}
}
