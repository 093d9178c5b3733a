/*
 * Counts app launches in the VISIT_TIME pref and, during the first five launches, initializes the
 * notification manager and schedules two local notifications in the device language, one day
 * (86400 seconds) and three days (259200 seconds) ahead.
 */
using UnityEngine;
using UTNotifications;
using UTNotifications.Developer.Storage;
using CodeStage.AntiCheat.ObscuredTypes;

 
public class PushManager : MonoBehaviour
{
    private int visitTime;
    // Start is called before the first frame update
    void Start()
    {
        visitTime = ObscuredPrefs.GetInt("VISIT_TIME", 0);
        // Raised and saved before the check, so the first launch stores 1 and the sixth stores 6,
        // which fails the below-6 test.
        visitTime++;
        ObscuredPrefs.SetInt("VISIT_TIME", visitTime);

        if(visitTime < 6)
        {
            Manager.Instance.Initialize(true, 0, false);

            if (Application.systemLanguage.ToString() == "ChineseSimplified")
            {
                // The last argument is the notification id; every language branch uses 1 for the
                // one-day notice and 2 for the three-day notice.
                Manager.Instance.ScheduleNotification(24 * 3600, "立方体消消消", "立方体消消消进入领奖！", 1);
                Manager.Instance.ScheduleNotification(3 * 24 * 3600, "立方体消消消", "立方体消消消闯关不停!", 2);
            }
            else if(Application.systemLanguage.ToString() == "ChineseTraditional")
            {
                Manager.Instance.ScheduleNotification(24 * 3600, "立方體消消消", "立方體消消消啟動領獎！", 1);
                Manager.Instance.ScheduleNotification(3 * 24 * 3600, "立方體消消消", "立方體消消消闖關不停!", 2);
            }
            else if(Application.systemLanguage.ToString() == "Korean")
            {
                Manager.Instance.ScheduleNotification(24 * 3600, "10CUBE", "큐브를 맞춰요!", 1);
                Manager.Instance.ScheduleNotification(3 * 24 * 3600, "10CUBE", "큐브를 맞춰요!", 2);
            }
            else
            {
                Manager.Instance.ScheduleNotification(24 * 3600, "10CUBE", "Let's fit the cube!!", 1);
                Manager.Instance.ScheduleNotification(3 * 24 * 3600, "10CUBE", "Let's fit the cube!!", 2);
            }
        }

      
    }
}
