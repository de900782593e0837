/*
 * Receives mission end results and in-mission purchase requests, and answers purchases through an
 * Action<int> callback.
 */
using System;
using System.Collections.Generic;

namespace coregame
{
    public interface ISpecialEventHandler
    {
        void HandleMissionEnd(bool success, List<string> moves);
        void HandleBuyInMission(int typeId, Action<int> handler);
    }
}
