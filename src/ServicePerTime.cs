/*
 * Completes when servicedCount serves happen within a sliding window of servicedTime. Each
 * Game.onServed event records the current Stats.gameLength. Update drops entries older than the
 * window and completes once enough remain. A gameLength of 0 clears the record between games.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServicePerTime : Achivement
{
    public int servicedCount = 15;
    public int servicedTime = 15; // 15 s.
    readonly List<int> timeQueue = new List<int>();

    void Awake()
    {
        Game.onServed += OnServed;
    }

    void OnServed()
    {
        timeQueue.Add(Stats.gameLength);
    }

    void OnDestroy()
    {
        Game.onServed -= OnServed;
    }

    void Update()
    {
        if (Stats.gameLength == 0)
        {
            timeQueue.Clear();
        }
        else if(!complete && timeQueue.Count > 0)
        {
            // Times are appended in increasing order, so everything up to the last stale entry is
            // stale. At gameLength 40 with servicedTime 15, the entries 20, 24 and 30 lose 20 and
            // 24 (40 − 24 = 16 > 15) and keep 30.
            var i = timeQueue.FindLastIndex(ItemForRemove);
            if(i >= 0)
            {
                timeQueue.RemoveRange(0, i + 1);
            }
            if(timeQueue.Count >= servicedCount)
            {
                progress = 1;
            }
        }
    }

    bool ItemForRemove(int time)
    {
        return Stats.gameLength - time > servicedTime;
    }
}
