// Stand-in for the PPY social, leaderboard and payment service (an outside service, not rebuilt).
// Each call prints one line and is recorded. Payments always answer unpaid; only a test's own call
// can make them answer paid.
using System.Collections.Generic;
using UnityEngine;

public static class PPY
{
    public const int UI_HOME = 0;
    public static readonly List<string> calls = new List<string>();
    internal static bool answerPaid;

    static void Record(string call)
    {
        calls.Add(call);
        Debug.Log("PPY." + call);
    }

    public static void Init()
    {
        Record("Init");
    }

    public static void ShowSocial(int ui)
    {
        Record("ShowSocial " + ui);
    }

    public static void UnlockAchievement(int id, string obj, string callback)
    {
        Record("UnlockAchievement " + id);
    }

    public static void SetScore(int score, string board)
    {
        Record("SetScore " + score + " " + board);
    }

    public static void ShowRecommendMyApp(string message)
    {
        Record("ShowRecommendMyApp " + message);
    }

    public static void ShowPayment(string title, string text, int papayas, string payload, string callbackObject, string callbackMethod)
    {
        Record("ShowPayment " + papayas + " " + (answerPaid ? "paid" : "unpaid"));
        GameObject target = GameObject.Find(callbackObject);
        if (target)
            target.SendMessage(callbackMethod, answerPaid ? "1" : "0");
    }
}
