/*
 * Declares a result interface that exposes a status, and a generic callback that can only receive
 * types implementing it.
 */
using Com.Google.Android.Gms.Common;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}

	public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result
	{
		void onResult(R arg_Result_1);
	}
}
