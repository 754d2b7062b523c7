// Stand-in for the app store's billing service: each purchase asked for is answered on a later frame, as not paid unless a test's own call to AnswerNextPaid has asked for one paid answer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class BillingService
    {
        private static readonly List<KeyValuePair<string, Action<string, bool>>> s_Pending = new List<KeyValuePair<string, Action<string, bool>>>();
        private static bool s_NextPaid;

        static BillingService()
        {
            Engine.Tick += Answer;
            Engine.Resetting += () => { s_Pending.Clear(); s_NextPaid = false; };
        }

        /// <summary>Asks the store for a product; the store answers with the product id and whether it was paid.</summary>
        public static void Purchase(string productId, Action<string, bool> onAnswer)
        {
            s_Pending.Add(new KeyValuePair<string, Action<string, bool>>(productId, onAnswer));
        }

        /// <summary>For a test's own call only: the next purchase answered is answered paid, once.</summary>
        public static void AnswerNextPaid() { s_NextPaid = true; }

        private static void Answer(float deltaTime)
        {
            KeyValuePair<string, Action<string, bool>>[] pending = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (KeyValuePair<string, Action<string, bool>> p in pending)
            {
                bool paid = s_NextPaid;
                s_NextPaid = false;
                p.Value(p.Key, paid);
            }
        }
    }
}
