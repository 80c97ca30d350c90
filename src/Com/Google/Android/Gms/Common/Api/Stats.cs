/*
 * Declares C# counterparts of Play services types: a result that reports a Status, a callback that
 * receives such a result, and a stats API whose load call returns a pending result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }

    /// <summary>
    /// R is limited to Result types, so every callback argument can report a Status.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}


namespace Com.Google.Android.Gms.Games.Stats
{ 

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }

    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

}
