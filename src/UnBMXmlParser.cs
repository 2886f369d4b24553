/*
 * Reads one level's settings from the assigned XML text asset. ParsingXML normalizes the text with
 * string replacements, splits it into tokens and sorts each token into an opening tag, closing
 * tag, attribute name or quoted value by which of <, / and quote it contains; when a self-closing
 * info element ends, it counts it and fills retObject from the requested row. levelParam and
 * clsRotation hold the parsed settings.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class UnBMXmlParser : MonoBehaviour
{
	private static UnBMXmlParser instance;
	bool state;
	public int mRowCount;
	string filename;
	[SerializeField]
	TextAsset xmlFile;
	string filecontent;
	/// <summary>
	/// Stack of the tags open at the current point, pushed by each opening tag and popped by each
	/// closing or self-closing one.
	/// </summary>
	ArrayList tagList = new ArrayList();
	ArrayList attributesList = new ArrayList();
	ArrayList valueList = new ArrayList();
	/// <summary>
	/// One levelParam reused by every call and returned as is, so a later ParsingXML call
	/// overwrites what an earlier caller received, and a row that is never found leaves the
	/// previous values in place.
	/// </summary>
	levelParam retObject = new levelParam();

	private UnBMXmlParser() 
	{
	}
	
	public static UnBMXmlParser Instance
   	{
       		get	
		{	
	               if (instance == null)
	               {
			    instance = FindObjectOfType(typeof (UnBMXmlParser)) as UnBMXmlParser;
	                    if (instance == null)
	                    {
	                        GameObject obj = new GameObject("_xmlparser");
	                        DontDestroyOnLoad(obj);
	                        instance = obj.AddComponent<UnBMXmlParser>();
	                    }
	               }
	               
		       return instance;
		}
   	}
	void Awake () {
		
	}
	void Start () {
		
	}
	
	/// <summary>
	/// row is zero-based and counts info elements in document order, whatever their parent.
	/// </summary>
	public levelParam ParsingXML(int row)
	{
		filename = "LevelInformation";
		mRowCount = 0;
		string newcontent = xmlFile.text;
		
		string tag = null;
		string attributes = null;
		string value = null;
		
		newcontent.Trim();
		// Collapses runs of spaces to one, so the split below yields one token per word: four
		// spaces become two, then one.
		while(newcontent.Contains("  ")){
			newcontent = newcontent.Replace("  "," ");	
		}
		newcontent = newcontent.Replace("< ","<");
		// Separates a closing quote from a following slash, so "10"/> splits into the value "10"
		// and a lone / token.
		newcontent = newcontent.Replace("\"/","\" /");
		newcontent = newcontent.Replace(" = ","=");
		newcontent = newcontent.Replace("= ","=");
		newcontent = newcontent.Replace(" =","=");
		newcontent = newcontent.Replace("\t",string.Empty);
		
		
		// For <info a="3" b="10" /> the tokens are <info, a, "3", b, "10", / and an empty string
		// from the final >.
		string[] words = newcontent.Split(new char[] { ' ', '=', '>', '\n'});
		foreach (string w in words)
		{
				if(w!=System.String.Empty)
				{
					if(w != null)
					{
						if(w.IndexOf("<") != -1)
						{
							// A token with < and no / opens an element: it becomes the current tag
							// and starts a fresh value list.
							if(w.IndexOf("/") == -1)
							{
								tag = w.Replace("<",string.Empty);
								tagList.Add(tag);
								valueList.Clear(); 
                				attributesList.Clear();  
							}
						}
					
						if(w.IndexOf("<") != -1 && w.IndexOf("/") != -1)
						{
							// Closing tags such as </name pop the stack; tag is set but no row
							// counting happens here.
							tag = w.Replace("</",string.Empty);
							tagList.RemoveAt(tagList.Count-1);
						}
						else if(w.IndexOf("<") == -1 && w.IndexOf("\"") == -1 && w.IndexOf("/") == -1)
						{
							// Bare words without <, quote or / are attribute names.
							attributes = w;
							attributesList.Add(attributes);
						}
						else if(w.IndexOf("/") != -1)
						{
							// A token with / but no < ends a self-closing element; the lone / adds
							// an empty value after the real ones, so indices 0 to 25 stay the
							// attribute values.
							value = w.Replace("/",string.Empty);
							value = value.Replace("\"",string.Empty);
							valueList.Add(value);
							
							// tag still holds the last opened element, so only self-closing info
							// elements are counted and read.
							if(tag == "info")
							{
								
								// Fields are read by position, so attributes must appear in
								// exactly this order, 26 or more of them. Decimals are read with a
								// dot whatever the device's locale. A TryParse failure leaves the
								// field at default, 0 or false.
								if(mRowCount == row)
								{
									int.TryParse(valueList[0].ToString(), out retObject.a);
									int.TryParse(valueList[1].ToString(), out retObject.b);
									bool.TryParse(valueList[2].ToString(), out retObject.Rotation.isFSmode);
									float.TryParse(valueList[3].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.speedSlow);
									float.TryParse(valueList[4].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.speedFast);
									float.TryParse(valueList[5].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.slowAt);
									float.TryParse(valueList[6].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.fastAt);
									bool.TryParse(valueList[7].ToString(), out retObject.Rotation.isPENDmode);
									float.TryParse(valueList[8].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.leftAt);
									float.TryParse(valueList[9].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.riteAt);
									bool isclock;
									bool.TryParse(valueList[10].ToString(), out retObject.Timermode);
									float.TryParse(valueList[11].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.TimeToFinish);
									bool.TryParse(valueList[12].ToString(), out retObject.AutoFiremode);
									float.TryParse(valueList[13].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.AutoFireInterval);
									float.TryParse(valueList[14].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Dartspeed);
									bool.TryParse(valueList[15].ToString(), out isclock);
									// bool.TryParse accepts True or true in any case; "1" or
									// anything else fails, leaving false, so the mode becomes
									// ANTI.
									retObject.Rotation.mode = (isclock==true) ? ROTMODE.CLOCK : ROTMODE.ANTI; 
									float.TryParse(valueList[16].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out retObject.Rotation.speed);
									bool pend; float startAngle; float endAngle;
									bool.TryParse(valueList[17].ToString(), out pend);
									float.TryParse(valueList[18].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out startAngle);
									float.TryParse(valueList[19].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out endAngle);
									float.TryParse(valueList[20].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out startAngle);
									float.TryParse(valueList[21].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out endAngle);
									bool.TryParse(valueList[22].ToString(), out retObject.Rotation.isFlickermode);
									bool.TryParse(valueList[23].ToString(), out retObject.Rotation.isFastonFiremode);
									bool.TryParse(valueList[24].ToString(), out retObject.Mirrormode);
									bool.TryParse(valueList[25].ToString(), out retObject.Rotation.isAltonFiremode);
									
									state = true;
								}
								// Compares before incrementing: for row 2, elements 0 to 2 count
								// up to 3 and element 3 breaks, since 3 > 2, so reading stops one
								// element past the requested row.
								if(mRowCount++ > row)
								{
									mRowCount = 0;
									// The break skips the list clearing and tag pop below, which
									// only run for elements that do not end the loop.
									break;
								}
							}
							valueList.Clear(); 
                			attributesList.Clear();   
							tagList.RemoveAt(tagList.Count-1);
						}
						else if(w.IndexOf ("\"")!=-1)
						{
							value = w.Replace("\"",string.Empty);
							valueList.Add(value);
						}
					}
				}
		}
		
		return retObject;
	}
}

public class levelParam
{
	public int level;
	
	public int a;
	public int b;
	public clsRotation Rotation = new clsRotation();
	public float Dartspeed;
	public bool Mirrormode;
	public bool AutoFiremode;
	public float AutoFireInterval;
	public bool Timermode;
	public float TimeToFinish;

	/// <summary>
	/// ParsingXML never writes level, so it keeps 1 here; each other direct field is overwritten
	/// when a row is read.
	/// </summary>
	public levelParam ()
	{
		level = 1;
		a = 1;
		b = 1;
		Dartspeed = 0;
		Mirrormode = false;
		AutoFiremode = false;
		AutoFireInterval = 1.0f;
		Timermode = false;
		TimeToFinish = 0.0f;
		
	}
}

public enum ROTMODE { CLOCK, ANTI }

public class clsRotation 
{
	public ROTMODE mode;
	public float startAngle;
	public float endAngle;
	public float speed;
	public float speedFast;
	public float speedSlow;
	public bool isFSmode;
	public float slowAt;
	public float fastAt;
	public bool isPENDmode;
	public float leftAt;
	public float riteAt;
	public bool isAltonFiremode;
	public bool isFastonFiremode;
	public bool isFlickermode;
	
	/// <summary>
	/// Defaults give CLOCK mode, startAngle 0, endAngle 360 and all three speeds 5; ParsingXML
	/// writes neither startAngle nor endAngle.
	/// </summary>
	public clsRotation()
	{
		mode =  ROTMODE.CLOCK;
		startAngle = 0;
		endAngle = 360;
		speed = 5;
		speedSlow = 5;
		speedFast = 5;
		isFSmode = false;
		slowAt = 60;
		fastAt = 300;
		isPENDmode = false;
		leftAt = 150;
		riteAt = 210;
		isAltonFiremode = false;
		isFastonFiremode = false;
		isFlickermode = false;
	}
	
	public void setRotation(float argStartAngle, float argEndAngle)
	{
		startAngle = argStartAngle;
		endAngle = argEndAngle;
	}
	
	public void setRotation(ROTMODE argType, float argStartAngle, float argEndAngle)
	{
		mode = argType;
		startAngle = argStartAngle;
		endAngle = argEndAngle;
	}
	
	public void setRotationforFASTSLOW( bool isitFSMODE, float argSlowAngle, float argFastAngle)
	{
		isFSmode = isitFSMODE;
		slowAt = argSlowAngle;
		fastAt = argFastAngle;
	}
	
	public void setRotationforPENDU(bool isitPENDULUM, float argStartAngle, float argEndAngle)
	{
		isPENDmode = isitPENDULUM;
		leftAt = argStartAngle;
		riteAt = argEndAngle;
	}
	
	public void setSpeeds(float slow, float normal, float fast)
	{
		speed = normal;
		speedFast = fast;
		speedSlow = slow;
	}
	/// <summary>
	/// Copies all fifteen fields; every one is a value type, so the two objects share no state
	/// afterwards.
	/// </summary>
	public void copy(clsRotation argRotation)
	{
		this.mode = argRotation.mode;
		startAngle = argRotation.startAngle;
		endAngle = argRotation.endAngle;
		speed = argRotation.speed;
		speedFast = argRotation.speedFast;
		speedSlow = argRotation.speedSlow;
		isFSmode = argRotation.isFSmode;
		slowAt = argRotation.slowAt;
		fastAt = argRotation.fastAt;
		isPENDmode = argRotation.isPENDmode;
		leftAt = argRotation.leftAt;
		riteAt = argRotation.riteAt;
		isAltonFiremode = argRotation.isAltonFiremode;
		isFastonFiremode = argRotation.isFastonFiremode;
		isFlickermode = argRotation.isFlickermode;
	}
}
