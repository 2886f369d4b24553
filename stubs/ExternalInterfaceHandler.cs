// Stand-in for the phone's platform services: ads, billing, sign-in, leaderboard, rating, sharing
// and the Alphonso microphone service. None of them is reached; each request is printed with its id
// and answered as a phone with no account and no purchase would answer it.
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	InitExternalSDK, Initialize, SignIn, Hide_Banner_Ads, Show_Banner_Top_Ads, Show_FullScreen_Ads,
	Show_Score, Send_Score, RateApplication, DirectRateApplication, ShareScore, InAppNonConsumable,
	MicStatus, ApplicationQuit
}

public enum eEXTERNAL_Build_Type { Premium, FreeWithAlphonso }

public enum eEXTERNAL_BackGround_FullAds { Activate, Deactivate }

public class ExternalInterfaceHandler : MonoBehaviour
{
	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

	public eEXTERNAL_Build_Type BuildType;
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;
	public bool IsMicOn;

	private static ExternalInterfaceHandler instance;

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ExternalInterfaceHandler)) as ExternalInterfaceHandler;
				if (instance == null)
				{
					GameObject obj = new GameObject("_externalinterface");
					instance = obj.AddComponent<ExternalInterfaceHandler>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string requestedId, ReceivedCallBack callBack)
	{
		Debug.Log("request " + reqType + " " + requestedId);
		string status = null;
		switch (reqType)
		{
		case eEXTERNAL_REQ_TYPE.SignIn:
		case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
			// No account is signed in and nothing has been bought.
			status = "false";
			break;
		case eEXTERNAL_REQ_TYPE.MicStatus:
			IsMicOn = requestedId == "1";
			status = requestedId;
			break;
		case eEXTERNAL_REQ_TYPE.ApplicationQuit:
			Application.Quit();
			break;
		}
		if (status != null && callBack != null)
			callBack(reqType, requestedId, status);
	}
}
