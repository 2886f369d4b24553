/*
 * Initializes the external SDK and hides banner ads, then loads scene 1: one second later on
 * premium builds, otherwise three seconds after sign-in answers.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	void Start () {
				
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK , ""  , null) ;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads , "" , null) ;

		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Premium)
		{
			Invoke("LoadGamePlay", 1.0f);
		}
		else
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn , "" , SignInCallBack );	
		}
	}
	
	void SignInCallBack( eEXTERNAL_REQ_TYPE reqType , string requestedId , string receivedStatus )
	{
		// The callback ignores the reported status, so scene loading goes ahead whether sign-in
		// succeeded or not.
		Invoke("LoadGamePlay", 3.0f);
	}
	
	void LoadGamePlay()
	{		
		 ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize  , "" , null );	
		 Application.LoadLevel(1);
	}
}
