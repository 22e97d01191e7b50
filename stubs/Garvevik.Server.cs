// Stand-in for the Garvevik framework's game-server client (ServerAPI, ServerManager's callback types,
// GarvevikWWWERROR): each call answers at once through its callback with a dictionary of its arguments;
// StatusCheck answers the error the host set (`server error A U MESSAGE`).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvevik
{
	public static class ServerManager
	{
		public delegate void Response(IDictionary json);

		public delegate void ResponseOnError(GarvevikWWWERROR error);
	}

	/// <summary>An error answer of the server; with url_flg the client offers url (an update) through url_button.</summary>
	public class GarvevikWWWERROR
	{
		public string message = "";
		public bool show_alert;
		public bool url_flg;
		public string url = "";
		public string url_button = "";
		public string cancel_button = "";
	}

	/// <summary>Answers synchronously, inside the call.</summary>
	public static class ServerAPI
	{
		const long FirstUserId = 100000001;
		static long nextUserId = FirstUserId;

		/// <summary>Host: StatusCheck answers this error, or success while it is null (`server ok|error A U MESSAGE`).</summary>
		public static GarvevikWWWERROR StatusError;

		/// <summary>Host: an update notice with the stand-in's own store url and button labels.</summary>
		public static void SetStatusError(bool showAlert, bool urlFlag, string message)
		{
			StatusError = new GarvevikWWWERROR { message = message, show_alert = showAlert, url_flg = urlFlag, url = "https://store.example/app", url_button = "更新", cancel_button = "キャンセル" };
		}

		static void Answer(string api, ServerManager.Response onComplete, params object[] pairs)
		{
			Dictionary<string, object> json = new Dictionary<string, object> { { "result_code", 0 } };
			for (int i = 0; i < pairs.Length; i += 2)
			{
				json[(string)pairs[i]] = pairs[i + 1];
			}
			Console.WriteLine("[ServerAPI] " + api + " -> " + MiniJSON.Json.Serialize(json));
			if (onComplete != null) onComplete(json);
		}

		static void Unpaid(string api, string productId, ServerManager.ResponseOnError onError)
		{
			GarvevikWWWERROR error = new GarvevikWWWERROR { message = "Payment refused: " + productId + " is unpaid" };
			Console.WriteLine("[ServerAPI] " + api + " -> error: " + error.message);
			if (onError != null) onError(error);
		}

		/// <summary>
		/// Never fails here, so onError is not called; a request to a real server can fail.
		/// </summary>
		public static void SignUp(ServerManager.Response onComplete, ServerManager.ResponseOnError onError = null)
		{
			Answer("SignUp", onComplete, "user_id", nextUserId++);
		}

		public static void StatusCheck(ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			if (StatusError == null)
			{
				Answer("StatusCheck", onComplete);
				return;
			}
			Console.WriteLine("[ServerAPI] StatusCheck -> error: " + StatusError.message);
			if (onError != null) onError(StatusError);
		}

		public static void ErrorReport(string type, string message, string trace, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("ErrorReport", onComplete, "type", type, "message", message, "trace", trace);
		}

		public static void PlayerLoad(ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("PlayerLoad", onComplete);
		}

		public static void PlayerName(string name, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("PlayerName", onComplete, "player_name", name);
		}

		/// <summary>
		/// The payment calls here always fail with an unpaid error and never call onComplete,
		/// whatever their arguments.
		/// </summary>
		public static void PaymentStart(string productId, int count, int price, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Unpaid("PaymentStart", productId, onError);
		}

		public static void PaymentCancel(string productId, int count, int price, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Unpaid("PaymentCancel", productId, onError);
		}

		public static void PaymentFinish(int paymentId, int store, string productId, int count, int price, string receipt, string signature, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Unpaid("PaymentFinish", productId, onError);
		}

		public static void StageStart(int stage, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("StageStart", onComplete, "stage", stage);
		}

		public static void StageRetry(int stage, int price, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("StageRetry", onComplete, "stage", stage, "price", price);
		}

		public static void StaminaHeal(int stamina, int price, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("StaminaHeal", onComplete, "stamina", stamina, "price", price);
		}

		public static void SNSPostedNotify(int sns, ServerManager.Response onComplete, ServerManager.ResponseOnError onError)
		{
			Answer("SNSPostedNotify", onComplete, "sns", sns);
		}

		internal static void Reset()
		{
			nextUserId = FirstUserId;
			StatusError = null;
		}
	}
}
