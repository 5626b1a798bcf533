/*
 * Declares a result type that reports its outcome through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api
{

	public interface Result
	{
		Status getStatus();
	}

}
