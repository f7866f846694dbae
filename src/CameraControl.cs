/*
 * Drives the camera's height and tilt from the player's state. While climbing, it moves only when
 * the target sets a new record height maxY, easing toward it. While falling, it eases to 300 units
 * below the target. In reverse mode it eases there more slowly and keeps maxY at the target. Each
 * frame it blends rotation toward a tilt built from phone acceleration and climb direction.
 * MeteorImpact also clears gameManager.rangeImpactStatus after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraControl : MonoBehaviour
{
	public PlayerControl playerControl;
	public GameManager gameManager;
	
	//limit
	private float distance = -1.0f;
	private float heightDamping = 10.0f;
	
	public Transform target;
	
	private float posY;
	private float maxY = 150.0f;
	
	private float h;
	private float z;
	
	public Camera uiCamera;
	public float wantedHeight;
	public float currentHeight;
	public Quaternion wantRotation;
	
	public bool reverseModeStatus;
	
	
	
	
	// Use this for initialization
	void Start()
	{
		print("Screen Widht : " + Screen.width);  
		print("Screen Height : " + Screen.height);  
		
		// Aspect ratio times 1000. For 480x800 it is 600, below 667, so the size becomes
		// 800*480/480*0.5 = 400, fitting a 480-unit-wide view. The product and division are
		// integer math, so any remainder is dropped before halving.
		float tmp = (float)Screen.width / (float)Screen.height * 1000;
		print(tmp);
		if (tmp < 667)
		{
			Camera.mainCamera.orthographicSize = (Screen.height * 480 / Screen.width) * 0.5f;
			uiCamera.orthographicSize = (Screen.height * 480 / Screen.width) * 0.5f;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		
		h = Input.acceleration.x;
		
		wantedHeight = target.position.y;
		currentHeight = transform.position.y;

        if (playerControl.startJump && !gameManager.fallDown && !reverseModeStatus)
        {
			heightDamping = 10.0f;
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			posY = target.transform.position.y;
            // The camera rises only on a new maximum, so dropping below the record leaves it in
            // place. z tilts by -0.1 when rising, by 0.03 when below the record, and by 0 when
            // level.
            if (posY > maxY)
            {
                maxY = posY;

                transform.position = target.position;
                transform.position -= Vector3.forward * distance;
				transform.position = new Vector3(0, currentHeight, transform.position.z);
				
                z = -0.1f;
            }
            else if (posY < maxY)
            {
                z = 0.03f;
            }
            else
            {
                z = 0f;
            }

        }
        if (gameManager.fallDown && !gameManager.reverseCamStatus && !reverseModeStatus && !gameManager.feverStatus)
        {
			
			wantedHeight = target.position.y - 300f;
			heightDamping = 10.0f;
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            transform.position = target.position;
            transform.position -= Vector3.forward * distance;
			transform.position = new Vector3(0, currentHeight, transform.position.z);
        }
		if (gameManager.reverseCamStatus && !gameManager.death && reverseModeStatus && !gameManager.feverStatus)
        {
			wantedHeight = target.position.y - 300f;
			// Restarting from the current height with damping 1 makes this follow about ten times
			// slower than the other modes.
			currentHeight = transform.position.y;
			heightDamping = 1f;
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            transform.position = target.position;
            transform.position -= Vector3.forward * distance;
			transform.position = new Vector3(0, currentHeight, transform.position.z);
			posY = target.transform.position.y;
			maxY = posY;
        }

        wantRotation = new Quaternion(z, h / 8, 0, 1f);
        transform.rotation = Quaternion.Lerp(transform.rotation, wantRotation, Time.deltaTime * 5f);

	}
		
	
	public void MeteorImpact()
	{
		iTween.ShakeRotation(gameObject, iTween.Hash("amount", new Vector3(0f, 0, 30f), "time", 0.5f));
		StartCoroutine(RangeImpact());
	}
	
	public void FeverImpact()
	{
		iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0f, 30, 0.0f), "time", 0.2f));
	}
	
	IEnumerator RangeImpact()
	{
		yield return new WaitForSeconds(0.5f);
		gameManager.rangeImpactStatus = false;
	}
	
	
	
	
	
}
