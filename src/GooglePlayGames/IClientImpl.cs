/*
 * Declares internal contracts: a client implementation that builds a platform configuration and a
 * token client, which can be reset. The token client returns the email and access token directly,
 * but delivers the ID token through a callback. A callback signature for reporting progress is
 * also declared.
 */
using GooglePlayGames.Native.PInvoke;
using System;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		PlatformConfiguration CreatePlatformConfiguration();

		GooglePlayGames.TokenClient CreateTokenClient(bool reset);
	}

	internal interface TokenClient
	{
		string GetEmail();

		string GetAccessToken();

		void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		void SetRationale(string rationale);
	}

	internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
