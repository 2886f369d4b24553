/*
 * Pools and places the sword and spark objects. Start fills fixed pools of 64 swords and 16 sparks
 * that are afterwards only shown, moved and hidden; index marks the next free sword slot and
 * Sindex the next spark slot. placeSpokes lays out parameters.a spokes, placePrick spends paramB
 * on new swords, and deletePricks or reset hide everything and rewind the counters.
 */
using UnityEngine;

public class SwordManager : MonoBehaviour 
{
	private static SwordManager instance;
	public GameObject DISK;
	public GameObject Dummy;
	[SerializeField]
	GameObject Sword;
	/// <summary>
	/// Pool of sword objects; slots are handed out in order through index and only reclaimed when
	/// deletePricks rewinds it.
	/// </summary>
	GameObject[] arrSword;
	[SerializeField]
	GameObject spark;
	GameObject[] arrSpark;
	public bool mirrorMode = false;
	public int spokecount = 0;
	public int index = 0;
	Vector3 Vzero;
	Quaternion Qzero;
	Vector3 Cpoint;
	EventManager refEventmanager;
	GameManager refGamemanager;
	/// <summary>
	/// Distance from the centre to an axis point: angles 0, 90, 180 and 270 land at z 5.5, x 5.5, z
	/// -5.5 and x -5.5.
	/// </summary>
	private float placementOffset = 5.5f;
	Vector3 ScaleSword;
	Vector3 ScaleHandle;
	public int sparkcount = 0;
	public int Sindex = 0;
	public int paramA;
	/// <summary>
	/// Swords left to place; each placePrick call that places anything takes exactly one, even when
	/// mirror mode places two.
	/// </summary>
	public int paramB;
	/// <summary>
	/// How many swords the last placePrick call placed: 0, 1, or 2 in mirror mode.
	/// </summary>
	public int paramFire;
		
	private SwordManager() 
	{
	}

	public static SwordManager Instance
   	{
       		get	
		{	
	               if (instance == null)
	               {
			    instance = FindObjectOfType(typeof (SwordManager)) as SwordManager;
	                    if (instance == null)
	                    {
	                        GameObject obj = new GameObject("_prickmanager");
	                        DontDestroyOnLoad(obj);
	                        instance = obj.AddComponent<SwordManager>();
	                    }
	               }
	               
		       return instance;
		}
   	}
	void Start ()
	{
		ScaleHandle = new Vector3(1,1,1);
		ScaleSword = new Vector3(2,2,0.4f);
		Qzero =  Quaternion.identity;
		Vzero = Vector3.zero;
		
		refEventmanager = EventManager.Instance;
		refGamemanager = GameManager.Instance;
		
		arrSword = new GameObject[64];
		for(int i=0; i< arrSword.Length; i++)
		{
			GameObject obj = Instantiate(Sword, Vzero, Sword.transform.rotation) as GameObject;
			// Each pooled sword gets Dummy as its colparent here; placement never sets it again.
			obj.GetComponent<Prick>().colparent = Dummy;
			obj.name = "Sword " + i.ToString();
			obj.SetActive(false);
			arrSword[i] = obj;
		}
		
		arrSpark = new GameObject[16];
		for(int i=0; i< arrSpark.Length; i++)
		{
			GameObject obj= Instantiate(spark, Vzero, spark.transform.rotation) as GameObject;
			obj.name = "Spark " + i.ToString();
			obj.transform.parent = DISK.transform;
			obj.SetActive(false);
			arrSpark[i] = obj;
		}
	}
	
	public void placePrick ()
	{
		// A failed game state stops placement before paramFire is cleared, so it keeps the
		// previous call's count.
		if(refEventmanager.gamestate == GameState.FAIL)
			return;
		paramFire=0;
		if(paramB >0)
		{
			GameObject obj = arrSword[index];
			obj.name = "Sword";
			obj.transform.rotation = Qzero;
			// Angle 180 maps to (0, 0, -5.5); the mirror sword below uses angle 0, which maps to
			// (0, 0, 5.5).
			Cpoint = getPosforAngle(180f);
			obj.transform.position = Cpoint;	
			Prick pk = obj.GetComponent<Prick>();
			pk.enabled=true;
			pk.reset();
			pk.setHandle();
			pk.UDLR = type_UDLR.DOWN;
            pk.tCounter.GetComponent<TextMesh>().text = string.Empty;
			index++;
			paramB--;
			paramFire++;
			obj.SetActive(true);
		
			if(mirrorMode)
			{
				obj = arrSword[index];
				obj.name = "Sword";
				obj.transform.rotation = Qzero;
				Cpoint = getPosforAngle(0f);
				obj.transform.position = Cpoint;
				pk = obj.GetComponent<Prick>();
				pk.enabled=true;
				pk.reset();
				pk.setHandle();
				pk.UDLR = type_UDLR.UP;
                pk.tCounter.GetComponent<TextMesh>().text = string.Empty;
				index++;
				paramFire++;
				obj.SetActive(true);
			}
			
		}
	}
	
	public void reset() 
	{
		deletePricks();
		index = 0;
		Sindex = 0;
		spokecount = 0;
		paramA = 0;
		paramB = 0;
		paramFire = 0;
	}
	
	public void deletePricks() 
	{
		for(int i=0; i< arrSword.Length; i++)
		{
			// Unparenting first means each sword comes back at the scene root when it is reused.
			arrSword[i].transform.parent = null;
			arrSword[i].SetActive(false);
		}
		for(int i=0; i< arrSpark.Length; i++)
		{
			arrSpark[i].SetActive(false);
		}
		index = 0;
		Sindex = 0;
		spokecount=0;
	}
	
	public void placeSpokes()
	{
		// Spokes take pool slots from the current index onward, so calling this after deletePricks
		// or reset puts them at slot 0 and later swords after them.
		int count = LevelManager.Instance.parameters.a;
		if(count<1) {
			spokecount = 0;
			return;
		}
		
		// Integer division: 3 spokes give a gap of 120 and angles 120, 240, 360, but 7 give 51 and
		// end at 357, so spacing is only approximately even.
		int  gap = 360 / count;
		spokecount = 0;
		float startangle;
		
		Vector3 VDummya = Vzero;
		
		for(int i=1; i<=count; i++)
		{
			startangle = i * gap;
			VDummya = Vzero;
			// Same piecewise mapping as getPosforAngle: angle 120 becomes x = 60/90, z = -30/90,
			// so the spoke sits at about (3.67, 0, -1.83).
			if( startangle <= 90)
			{
				VDummya.x = (startangle)/90.0f;
				VDummya.z = (90-startangle)/90.0f;		
			}
			else if( startangle <= 180)
			{
				startangle = startangle-90;
				VDummya.x = ((90-startangle)/90.0f);
				VDummya.z = (-startangle)/90.0f;
			}
			else if( startangle <= 270)
			{
				startangle = startangle-180;
				VDummya.x = -(startangle/90.0f);
				VDummya.z = -((90-startangle)/90.0f);
				
			}
			else if( startangle <= 360)
			{
				startangle = startangle-270;
				VDummya.x = -((90-startangle)/90.0f);
				VDummya.z = (startangle)/90.0f;
			}
			
			Cpoint = VDummya * placementOffset;
			
			arrSword[index].name = "Spoke";
			arrSword[index].SetActive(true);
			arrSword[index].GetComponent<Prick>().enabled = true;
			arrSword[index].transform.position = Cpoint;
			arrSword[index].GetComponent<Prick>().reset();
			arrSword[index].GetComponent<Prick>().setGlow();
			arrSword[index].GetComponent<Prick>().activateSpokes();
			index++;
			spokecount++;
			
		}
	}
	
	public void placeSpark(Vector3 pos)
	{
		if(refEventmanager.gamestate == GameState.FAIL)
			return;
		
		// When the 16 sparks are used up, the counter wraps and slot 0 is reused.
		if(Sindex  > (arrSpark.Length -1))
		{
			Sindex = 0;
		}
		
		GameObject obj = arrSpark[Sindex];
		obj.transform.position = pos;
		obj.SetActive(true);
		// SendMessage calls setEnable on every component of the spark that defines it, such as
		// SparkHandler.
		obj.SendMessage("setEnable", true);
		Sindex++;
	}
	
	/// <summary>
	/// Maps degrees, measured from +z toward +x, to a point on a square with corners on the axes at
	/// distance 5.5, not on a circle: 45 gives (2.75, 0, 2.75). Angles above 360 return the origin.
	/// </summary>
	public Vector3 getPosforAngle(float ang)
	{
		float startangle = ang;
		Vector3 pos = Vzero;
		if( startangle <= 90)
		{
			pos.x = (startangle)/90.0f;
			pos.z = (90-startangle)/90.0f;		
		}
		else if( startangle <= 180)
		{
			startangle = startangle-90;
			pos.x = ((90-startangle)/90.0f);
			pos.z = (-startangle)/90.0f;
		}
		else if( startangle <= 270)
		{
			startangle = startangle-180;
			pos.x = -(startangle/90.0f);
			pos.z = -((90-startangle)/90.0f);
		}
		else if( startangle <= 360)
		{
			startangle = startangle-270;
			pos.x = -((90-startangle)/90.0f);
			pos.z = (startangle)/90.0f;
			
		}
		return pos * placementOffset;
	}
}
