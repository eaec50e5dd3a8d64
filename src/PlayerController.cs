/*
 * Moves the player's transform on the XZ plane: by touch on Android/iOS, or by mouse and arrow
 * keys elsewhere. Movement is clamped to a play area whose near Z edge depends on the screen's
 * aspect ratio. The owner builds it with the transform and calls Update(dt) each frame. Drags
 * raycast screen points onto the "Touch" layer and move by the change between hit points.
 * Horizontal movement banks the transform around Z, and the bank eases back to level.
 * clickedPosition is the target position.
 */
using UnityEngine;

public class PlayerController {
	private const float playerOffset = -0.3f;
    private static readonly float playerPositionMinX = -1.15f;
    private static readonly float playerPositionMaxX = 1.15f;
    private static readonly float playerPositionMaxZ = -0.1f;
    private static readonly float threshold = 0.001f;

	public float slowRate = 1.0f;
	public float rollSpeed = 40;
	public float rollRestoreSpeed = 60;
	
	private int layer;
	private float rotationAngle = 0;
	private Transform tm;
	private Vector3 clickedPosition = Vector3.zero;
	private Vector3 rotation = Vector3.zero;
	private bool initpos = false;
	private float moveScale = 1.5f;
	private Vector3 prePos = Vector3.zero;
	private Vector3 touchPoint = Vector3.zero;
	private bool touched = false;
	private float touchLastX = 0;
	private float touchLastZ = 0;
	private float velMax = 7;
	private bool pause = false;

    /// <summary>
    /// Static, so the most recently built controller's screen size sets it for every instance.
    /// </summary>
    private static float playerPositionMinZ {
        get;
        set;
    }

	public PlayerController( Transform transform ) {
		// Bit mask for the single "Touch" layer, used by both raycasts.
		layer = 1 << LayerMask.NameToLayer("Touch");
		tm = transform;
		clickedPosition.z = playerOffset;
		tm.position = clickedPosition;

        // Portrait 1080×1920 gives (1 - 0.5625) × -6 = -2.625, clamped to -2.5. Landscape gives a
        // positive value, clamped to -1.5.
        playerPositionMinZ = Mathf.Clamp((1 - (float)Screen.width / (float)Screen.height) * -6f, -2.5f, -1.5f);
    }

	private PlayerController() {
	}

    public void ResetPosition() {
		clickedPosition = new Vector3(0, 0, playerOffset);
	}

	public void Update(float dt) {
		ProcessInput(dt);
	}
	
	private void ProcessInput(float dt) {
		// A GameUI pause skips all input and also freezes the roll recovery.
		if(GameUI.Instance != null && GameUI.Instance.IsPause) {
			return;
		}

		// 모바일에서는 터치, 나머지에서는 마우스와 키보드
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ProcessTouchInput(dt);
		} else {
			ProcessMouseInput(dt);
			ProcessKeyboardInput(dt);
		}
		// Keeps the target on the ship while nothing is held, so the next drag starts from where
		// the ship is.
		if(!touched) {
			clickedPosition = tm.position;
		}

		// 회전 보정
		if(rotationAngle != 0) {
			if(rotationAngle > 0) {
				rotationAngle = Mathf.Clamp(rotationAngle - dt * rollRestoreSpeed, 0, 45);
			} else if(rotationAngle < 0) {
				rotationAngle = Mathf.Clamp(rotationAngle + dt * rollRestoreSpeed, -45, 0);
			}
			rotation.z = rotationAngle;
			tm.eulerAngles = rotation;
		}
	}

	private void ProcessKeyboardInput(float dt) {
        float spdX = 0;
		float spdZ = 0;
		if(!Input.GetKey(KeyCode.Mouse0)) {
			if(Input.GetKey(KeyCode.LeftArrow)) {
				spdX = dt * 2.5f;
			} else if(Input.GetKey(KeyCode.RightArrow)) {
				spdX = -dt * 2.5f;
			}
			if(Input.GetKey(KeyCode.UpArrow)) {
				spdZ = -dt * 2.5f;
			} else if(Input.GetKey(KeyCode.DownArrow)) {
				spdZ = dt * 2.5f;
			}
			if(pause) {
				return;
			}

			if(Mathf.Abs(spdX) > threshold) {
				rotationAngle = Mathf.Clamp(rotationAngle + (-1 * (rollSpeed * spdX)), -45, 45);
			}

            clickedPosition.x = Mathf.Clamp(clickedPosition.x + spdX, playerPositionMinX, playerPositionMaxX);
            clickedPosition.z = Mathf.Clamp(clickedPosition.z + spdZ, playerPositionMinZ, playerPositionMaxZ);
            tm.position = clickedPosition;
		}
	}	

	private void ProcessMouseInput(float dt) {
		if(Input.GetKeyDown(KeyCode.Mouse0)) {
            TouchDown(Input.mousePosition);
			touched = true;
		} else if(Input.GetKey(KeyCode.Mouse0)) {
            TouchMove(Input.mousePosition, dt);
			touched = true;
		} else {
			touched = false;
		}
	}

	/// <summary>
	/// Only the first touch is followed. TouchDown runs on the frame a touch appears, and touched
	/// clears when no touches remain.
	/// </summary>
	private void ProcessTouchInput(float dt) {
		if(!touched && Input.touchCount > 0) {
			touchPoint.Set(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
			touched = true;
            TouchDown(touchPoint);
        } else if(touched) {
			if(Input.touchCount > 0) {
				touchPoint.Set(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                TouchMove(touchPoint, dt);
            } else {
				touched = false;
			}
		}
	}

	public void SetVel(float vel) {
		velMax = vel;
	}


    /// <summary>
    /// Records the hit point as the baseline for the next move. If the ray misses, the old baseline
    /// stays.
    /// </summary>
    private void TouchDown(Vector3 posDown)
    {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(posDown), out hit, 50, layer))
        {
            touchLastX = Mathf.Clamp(hit.point.x, -1.0f, 1.0f);
            touchLastZ = hit.point.z;
        }
    }

    /// <summary>
    /// The change in hit point is scaled by moveScale 1.5, slowRate and the sensitivity option plus
    /// 1. The ship then moves toward the clamped target by at most velMax × dt × sensitivity per
    /// frame, e.g. 7 × 0.02 = 0.14. The baseline updates even while paused, so resuming does not
    /// jump.
    /// </summary>
    private void TouchMove(Vector3 posMove, float dt)
    {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(posMove), out hit, 50, layer))
        {
            float moveX = Mathf.Clamp(hit.point.x, -1.0f, 1.0f);
            float moveZ = hit.point.z;
            float sensitive = PlayerPrefs.GetFloat(GameOptionKey.Sensitive, 0) + 1.0f;
			float spdX = (moveX - touchLastX) * moveScale * slowRate * sensitive;
			float spdZ = (moveZ - touchLastZ) * moveScale * slowRate * sensitive;

			if(!pause) {
				if(Mathf.Abs(spdX) > threshold) {
					rotationAngle = Mathf.Clamp(rotationAngle + (-1 * (rollSpeed * spdX)), -45, 45);
				}

				clickedPosition.x = Mathf.Clamp(clickedPosition.x + spdX, playerPositionMinX, playerPositionMaxX);
				clickedPosition.z = Mathf.Clamp(clickedPosition.z + spdZ, playerPositionMinZ, playerPositionMaxZ);

				Vector3 velDist = clickedPosition - tm.position;

				float velDelta = velMax * dt;
				
				if(velDist.magnitude < velDelta) {
					tm.position = clickedPosition;
				} else {
					tm.position += velDist.normalized * velDelta * sensitive;
				}
			}
            touchLastX = moveX;
            touchLastZ = moveZ;
        }
    }

	public void Pause() {
		pause = true;
	}

	public void Resume() {
		pause = false;
	}

	private void DragMove(Vector3 pos, float dt) {
		if(pause) {
			return;
		}
		float deltaX = Input.GetAxis("Mouse X");
		float deltaY = Input.GetAxis("Mouse Y");
		float sensitive = PlayerPrefs.GetFloat(GameOptionKey.Sensitive, 0) + 1.5f;
		Vector3 velocity = new Vector3(-deltaX, 0, -deltaY);
		Vector3 position = tm.position + velocity * dt * sensitive;
		position.x = Mathf.Clamp(position.x, -1f, 1.0f);
		position.z = Mathf.Clamp(position.z, -2f, 0.0f);
		tm.position = position;
	}
}
