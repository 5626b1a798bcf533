/*
 * Callback interface that receives a completed result constrained to Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{

	public interface ResultCallback<R> where R : Result
	{
		void onResult(R result);
	}

}
