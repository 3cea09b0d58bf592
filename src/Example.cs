/*
 * A Unity component subscribes to ValidationManager's static start, complete and error events in
 * Awake and logs each one. Trigger asks the shared ValidationManager instance to verify a JSON
 * string against a signature. Handlers are attached in Awake, so they only see events raised after
 * it runs.
 */
using UnityEngine;
using eldetec;

public class Example : MonoBehaviour
{
  
    private void Awake()
    {
        ValidationManager.OnVerifyStart += OnVerifyStart;
        ValidationManager.OnVerifyComplete += OnVerifyComplete;
        ValidationManager.OnVerifyError += OnVerifyError;
    }

    private void OnVerifyStart()
    {
        Debug.Log("OnVerifyStart");
    }

    private void OnVerifyError(JSONValidationResultData result)
    {
        // Rich-text color tags make the status and message show in magenta in the Unity console.
        Debug.Log("<color=magenta>OnVerifyError : " + result.status + " >> " + result.message + "</color>");
        switch (result.status) {
            case 4000:
                break;
            case 4100:
                break;
        }
    }
    private void OnVerifyComplete(JSONValidationResultData result)
    {
        Debug.Log("OnVerifyComplete : " + result.status);
    }

	public void Trigger()
	{
		string jsonData = "json data";
		string signature = "signature data";
		ValidationManager.GetInstance().Verify(jsonData, signature, "noads");
	}
}
