/*
 * Loops a scripted tutorial that shows how to charge and launch the chick. Every 5 seconds,
 * Standby puts the chick back at its start and schedules the prompt texts, Charge and Launch at
 * fixed delays. While the charging flag is set, Update raises power each frame, redraws fading
 * trajectory dots from Chick.GetPositions and passes the power to the chick. Launch and OnDisable
 * destroy all the dots.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Demo : MonoBehaviour {
	
	public GameObject dotPrefab;
	public Transform iconFinger;
	public Transform pointerCircle;
	
	private Text text;
	
	public Chick chick;
	
	private ArrayList dotList;
	
	private float power;
	private readonly int targetPower = 28;
	private readonly Vector3 charInitialPosition = new Vector3(-6F, -2.8F, 0F);
	
	private bool charging;
	
	void Start () {
		chick.transform.position = charInitialPosition;
		
		dotList = new ArrayList();
		
		text = GameObject.Find("TextDemo").GetComponent<Text>();
		
		// Launch fires at 3.5 s, so each 5-second cycle leaves 1.5 s of flight before the next
		// reset.
		InvokeRepeating ("Standby", 0F, 5F);
	}

	private void OnDisable() {
		while (dotList.Count > 0) {
			GameObject dot = (GameObject) (this.dotList[0]);
			DestroyImmediate(dot);
			this.dotList.RemoveAt(0);
		}
	}
	
	void Standby() {
		charging = false;
		
		this.chick.transform.position = charInitialPosition;	
		
		Invoke ("SetTextCharge", 1.5F);
		
		Invoke ("Charge", 2F);
		
		Invoke ("SetTextLaunch", 3F);
		
		Invoke ("Launch", 3.5F);
		
		text.text = "Instruction";
		
		iconFinger.GetComponent<MultiSprite>().SetSprite(0);
		
		pointerCircle.gameObject.SetActive(true);	
	
		pointerCircle.localScale = new Vector3(0F, 0F, 0F);
	}
	
	void Charge()
	{		
		charging = true;
		
		power = 5F;
		
		chick.Charge(5);
		
		iconFinger.GetComponent<MultiSprite>().SetSprite(1);
		
		iTween.ScaleTo(pointerCircle.gameObject, new Vector3(1F, 1F, 1F), 1F);
	}
	
	void Launch()
	{
		charging = false;
		
		iconFinger.GetComponent<MultiSprite>().SetSprite(0);
		
		while (dotList.Count > 0) {
			GameObject dot = (GameObject) (this.dotList[0]);
			DestroyImmediate(dot);
			this.dotList.RemoveAt(0);
		}
		
		pointerCircle.gameObject.SetActive(false);

		chick.transform.localScale = new Vector3(1F, 1F, 1F);
		
		// The cast truncates, so a power of 27.5 launches as 27.
		chick.Launch((int)power);
	}
	
	void SetTextCharge()
	{
		text.text = "Tap and hold";
	}
	
	void SetTextLaunch()
	{
		text.text = "Release";
	}
	
	void Update () {
		if (charging) {
			// Power rises per frame, so the speed depends on frame rate. From 5, it reaches the
			// cap of 28 after 46 frames.
			if (power < targetPower) 
				power += 0.5F;
			
			// The dots are rebuilt every frame because the path changes as power grows.
			while (dotList.Count > 0) {
				GameObject dot = (GameObject) (this.dotList[0]);
				DestroyImmediate(dot);
				this.dotList.RemoveAt(0);
			}
			
			
			ArrayList positions = Chick.GetPositions((int) power);
			float currentAlpha = 1F;
			// The integer division keeps the first half of the points. For 20 positions, 10 dots
			// fade from alpha 1 down to 0.1 in steps of 0.1.
			float interpolationParam = currentAlpha / (positions.Count / 2);
			for (int i = 0; i < positions.Count/2; i++) {
				GameObject newDot = GameObject.Instantiate(dotPrefab);
				newDot.GetComponent<MultiSprite>().SetSprite(0);
				// Each dot is drawn 0.5 units above its path point.
				newDot.transform.position = (Vector2) positions[i] + new Vector2(0F,0.5F);
				newDot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, currentAlpha);
				dotList.Add(newDot);	
				currentAlpha = currentAlpha - interpolationParam;
			}
			
			chick.Charge((int) power);
		}
	}

}
