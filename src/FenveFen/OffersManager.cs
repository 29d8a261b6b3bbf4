/*
 * Decides whether to show a rate-me dialogue during a scene change. ShowOffers stores the current
 * and target scenes in static fields that ShowRateMe reads later. It then either takes the next
 * offer type from a rotating queue or goes straight to the rate-me check. The return value tells
 * the caller whether an offer was shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FenveFen;
using RateMePlugin;
using UnityEngine;

namespace FenveFen
{
    public static class OffersManager
    {
        private const int rate_us_interval = 3;
        private static int rate_us_counter = 0;

        /// <summary>
        /// The check is made against the scene being left, not the one being entered.
        /// </summary>
        public static List<Scenes> rate_me_after_end = new List<Scenes>
                                                           {
                                                               Scenes.OperatingScanner,Scenes.OperatingScannerAndLaser,Scenes.OpenMicroscope,Scenes.Microscope_microbiologist_attack
                                                           };

        private enum OfferType { None, RateMeOffer, PurchaseOffer }

        private static List<OfferType> offers_order = new List<OfferType>() {
                                                                                OfferType.RateMeOffer,
                                                                                OfferType.PurchaseOffer
                                                                            };
        /// <summary>
        /// Index into offers_order; GetCurrentOffer yields None when it is out of range.
        /// </summary>
        private static int current_offer = 0;
        private static bool use_queue = false;


        public static bool ShowOffers(Scenes _current_scene, Scenes _target_scene)
        {
            // Stored before either branch because ShowRateMe takes no scene arguments and reads
            // these fields instead.
            current_scene = _current_scene;
            target_scene = _target_scene;

            bool result = false;
            if (use_queue)
                result = ShowOfferFromQueue();
            else
            {
                ShowRateMe(ref result);
            }
            return result;
        }

        private static bool ShowOfferFromQueue()
        {
            bool result = false;

            OfferType current_offer_type = GetCurrentOffer();
            switch (current_offer_type)
            {
                case OfferType.RateMeOffer:
                    ShowRateMe(ref result);
                    break;
                case OfferType.PurchaseOffer:
                    break;
            }

            // The queue only moves on after an offer was actually shown.
            if (result)
                NextOffer();

            return result;
        }

        private static void NextOffer()
        {
            // Wraps around: with two offers, index 1 becomes Mathf.Repeat(2, 2) = 0.
            current_offer = (int)Mathf.Repeat(current_offer + 1, offers_order.Count);
        }

        private static OfferType GetCurrentOffer()
        {
            OfferType offer = OfferType.None;
            if (offers_order.Count > 0 && current_offer < offers_order.Count)
            {
                offer = offers_order[current_offer];
            }
            return offer;
        }


        private static Scenes current_scene;
        private static Scenes target_scene;


        private static void ShowRateMe(ref bool result)
        {
            // The conditions short-circuit left to right, so ShowDialogue is only called once the
            // scene and extra checks pass, and its own return value decides the result.
            if (CanShowRateMe(current_scene, target_scene) && ExtraRateMeConditions() && RateMeModule.Instance.ShowDialogue(true))
                result = true;
        }

        private static bool ExtraRateMeConditions()
        {
            return true;
        }

        private static bool CanShowRateMe(Scenes current_scene, Scenes target_scene)
        {
            // Example: leaving OpenMicroscope for TableWithTestTubes gives true, while reloading
            // OpenMicroscope into itself, or leaving a scene not in the list, gives false.
            return target_scene != current_scene && rate_me_after_end.Contains(current_scene);
        }
    }
}
