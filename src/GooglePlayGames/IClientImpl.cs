/*
 * Per-platform hooks for the Play Games client: build platform configuration, create token
 * clients, and fetch player stats through a status callback.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    using System;
    using PlatformConfiguration = GooglePlayGames.Native.PInvoke.PlatformConfiguration;

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();
        TokenClient CreateTokenClient(string playerId, bool reset);
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }
}
