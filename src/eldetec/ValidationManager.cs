using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace eldetec
{
	/// <summary>
	/// Checks a purchase receipt with the validation server named in ConfigurationData. The outcome
	/// arrives through the static events.
	/// </summary>
	public class ValidationManager : MonoBehaviour
	{
		const int STATUS_VALID = 200;

		public static event Action OnVerifyStart;
		public static event Action<JSONValidationResultData> OnVerifyComplete;
		public static event Action<JSONValidationResultData> OnVerifyError;

		static ValidationManager instance;

		[Serializable]
		class Request
		{
			public string json;
			public string signature;
			public string productId;
		}

		/// <summary>
		/// Made on first use on a hidden object that lives across scenes, so checks run as its
		/// coroutines.
		/// </summary>
		public static ValidationManager GetInstance()
		{
			if (instance == null)
			{
				GameObject holder = new GameObject(typeof(ValidationManager).Name);
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<ValidationManager>();
			}
			return instance;
		}

		public void Verify(string json, string signature, string productId)
		{
			StartCoroutine(VerifyCoroutine(new Request { json = json, signature = signature, productId = productId }));
		}

		IEnumerator VerifyCoroutine(Request body)
		{
			if (OnVerifyStart != null)
				OnVerifyStart();

			ConfigurationData configuration = Resources.Load<ConfigurationData>("ConfigurationData");
			string url = Application.platform == RuntimePlatform.Android ? configuration.verifyUrlAndroid : configuration.verifyUrliOS;

			UnityWebRequest request = new UnityWebRequest(url, "POST");
			request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(JsonUtility.ToJson(body)));
			request.downloadHandler = new DownloadHandlerBuffer();
			request.SetRequestHeader("Content-Type", "application/json");
			yield return request.SendWebRequest();

			// A request that got no proper answer is reported with its error as the message.
			JSONValidationResultData result;
			if (request.isNetworkError || request.isHttpError)
				result = new JSONValidationResultData { status = (int)request.responseCode, message = request.error };
			else
				result = JsonUtility.FromJson<JSONValidationResultData>(request.downloadHandler.text);
			request.Dispose();

			if (result.status == STATUS_VALID)
			{
				if (OnVerifyComplete != null)
					OnVerifyComplete(result);
			}
			else if (OnVerifyError != null)
				OnVerifyError(result);
		}
	}
}
