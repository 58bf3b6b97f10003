/*
 * Prepares the main menu in Awake: a version label, the social-media button (a gem reward tag when
 * the page isn't liked yet, or hidden when neither Facebook option is on), the daily gift button
 * and up to three hand hints parented under MainMenuRoot. The gift and play hands are put on the
 * hidden layer there. On the first FixedUpdate, objects named for each hint are looked up and only
 * one is revealed and started, gift first, then play, then social media. showDailyGift carries
 * Awake's decision into that step, where no gift sends the play button straight to the packs menu.
 */
using UnityEngine;
using model;

namespace scene
{
    public class SceneMainMenuManager : MonoBehaviour
    {
        public static readonly bool FIRST_OPEN_SIMPLE = true;

        /// <summary>
        /// Keys passed to addNewHandArrow for the play, gift and social-media hints.
        /// </summary>
        public static readonly string HINT_CODE_PLAY = "MMBP";
        public static readonly string HINT_CODE_GIFT = "MMBG";
        public static readonly string HINT_CODE_FACEBOOK = "MMBF";
        private bool loaded;
        /// <summary>
        /// Set in Awake and read on the first FixedUpdate to decide the play button's action.
        /// </summary>
        bool showDailyGift;

        private void Awake()
        {
            AdsManager.sceneAllowsBanner();
            AnalyticsEvents.OnAnalyticsEvent("MainMenu");

            FacebookManager.init();

            // Version parts 1, 2 and 3 would show as "v 1.2.3".
            GameObject.Find("AboutVersion").GetComponent<TextMesh>().text = "v " + Constants.VERSION_MAJOR + "." + Constants.VERSION_MINOR + "." + Constants.VERSION_BUILD;

            if (Constants.HAS_FACEBOOK_LIKE_SHARE_BROWSER || Constants.HAS_FACEBOOK_LIKE_SHARE_SDK)
            {
                GameObject buttonSocialMedia = GameObject.Find("ButtonSocialMedia");
                if (buttonSocialMedia != null)
                {
                    // Once the page is liked, the button only opens the browser; until then a gem
                    // tag with a "+" and the like reward is added beside it at three quarters of
                    // its size.
                    if (Configs.isFacebookAlreadyLiked())
                    {
                        buttonSocialMedia.GetComponent<SceneObject>().action = GameAction.FACEBOOK_LIKE_BROWSER;
                    }
                    else
                    {
                        //Set pricetag in button
                        Transform parent = buttonSocialMedia.transform.parent;

                        Vector3 posTag = parent.position + new Vector3(-.15f, .7f, -.5f);
                        Transform gemTag = SceneUtils.addGemTag(posTag, parent, GameFlow.UNTAGGED, GameFlow.DYNAMIC_LAYER, Inventory.FACEBOOK_LIKE_GEMS.getGems(), "+");
                        gemTag.localScale *= (float)0.75;
                        gemTag.name = "GemTagButtonSocialMedia";
                    }
                }
            }
            else
            {
                SceneUtils.setLayer(GameObject.Find("ButtonSocialMedia"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("ButtonSocialMediaHalo"), GameFlow.HIDDEN_LAYER);
            }

            SceneUtils.updateCoins(true, null, 0);

            
            showDailyGift = PerformAction.showDailyGift();
            Transform giftHand = null;

            // With no daily gift, the more-gems button, its halo and its effect are all
            // deactivated.
            if (!showDailyGift)
            {
                SceneUtils.SetActive("ButtonMoreGems", false);
                SceneUtils.SetActive("ButtonMoreGemsHalo", false);
                SceneUtils.SetActive("ButtonMoreGemsEffect", false);
            }
            else
            {
                giftHand = SceneUtils.addNewHandArrow(HINT_CODE_GIFT, "ButtonMoreGems", EDirection.LEFT, EDirection.DOWN, 1.2f, model.EPointerType.HAND);//Reelevant hint
                
                // Null results are skipped; a created gift hand gets no clicks (collider off) and
                // is parented under MainMenuRoot.
                if (giftHand != null)
                {
                    giftHand.GetComponent<MeshCollider>().enabled = false;
                    giftHand.parent = GameObject.Find("MainMenuRoot").transform;
                    giftHand.localScale *= 0.85f;
                }
            }

            Transform playHand = SceneUtils.addNewHandArrow(HINT_CODE_PLAY, "ButtonPlay", EDirection.LEFT, EDirection.UP, 1.7f, model.EPointerType.HAND);

            // When a play hand is created, the more-games button, its titles and the star button
            // are hidden too, and the star button is also deactivated.
            if (playHand != null)
            {
                playHand.parent = GameObject.Find("MainMenuRoot").transform;
                playHand.GetComponent<MeshCollider>().enabled = false;

                SceneUtils.setLayer(GameObject.Find("ButtonMoreGames"), GameFlow.HIDDEN_LAYER);

                SceneUtils.setLayer(GameObject.Find("MoreGamesTitle1"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("MoreGamesTitle2"), GameFlow.HIDDEN_LAYER);

                GameObject starsButton = GameObject.Find("ButtonStar");//hide layer and object to be capture
                SceneUtils.setLayer(starsButton, GameFlow.HIDDEN_LAYER);
                starsButton.SetActive(false);
            }

            // Both hands wait on the hidden layer until FixedUpdate decides which single hint to
            // reveal.
            if(giftHand!=null) SceneUtils.setLayer(giftHand.gameObject, GameFlow.HIDDEN_LAYER);

            if (playHand != null)
            {
                SceneUtils.setLayer(playHand.gameObject, GameFlow.HIDDEN_LAYER);
            }
            else
            {
                // The social-media hint is only created when there is no play hint, and it is not
                // hidden here.
                Transform socialMediaHand = SceneUtils.addNewHandArrow(HINT_CODE_FACEBOOK, "ButtonSocialMedia", EDirection.RIGHT, EDirection.DOWN, 1.3f, EPointerType.HAND);//Reelevant hint

                if (socialMediaHand != null)
                {
                    socialMediaHand.parent = GameObject.Find("MainMenuRoot").transform;
                    socialMediaHand.GetComponent<MeshCollider>().enabled = false;
                    socialMediaHand.localScale *= 0.75f;
                }
            }

            // Once a code has been used, the codes button and its halo are hidden.
            if (Configs.isCodeUsed())
            {
                SceneUtils.setLayer(GameObject.Find("ButtonCodes"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("ButtonCodesHalo"), GameFlow.HIDDEN_LAYER);

            }
        }

        // Update is called once per frame
        void FixedUpdate()
        {
            // The setup runs once, on the first fixed step after Awake, so the hint objects made
            // in Awake can already be found by name.
            if (!loaded)
            {
                GameFlow.SceneLoaded();
                loaded = true;

                //Find Hints in child objects: "Animator" to enable hint animators
                GameObject giftHintHand = GameObject.Find("ButtonMoreGemsHintHand");
                if (giftHintHand != null)
                {
                    ObjectBlocking animator = giftHintHand.GetComponent<ObjectBlocking>();
                    animator.setEnabled(true);

                    SceneUtils.setLayer(giftHintHand, GameFlow.MAIN_LAYER);
                }

                GameObject playHintHand = GameObject.Find("ButtonPlayHintHand");
                // The play hint shows only when there is no gift hint, and it also switches on the
                // play button's ObjectAnimator.
                if (giftHintHand == null && playHintHand != null)
                {
                    ObjectBlocking animator = playHintHand.GetComponent<ObjectBlocking>();
                    animator.setEnabled(true);

                    SceneUtils.setLayer(playHintHand, GameFlow.MAIN_LAYER);

                    GameObject goPlay = GameObject.Find("ButtonPlay");
                    ObjectAnimator oa = goPlay.GetComponent<ObjectAnimator>();
                    oa.enabled = true;
                }
                // The social-media hint has the lowest priority and appears only when neither of
                // the other two exists.
                if (giftHintHand == null && playHintHand == null)
                {
                    GameObject socialMediaHintHand = GameObject.Find("ButtonSocialMediaHintHand");
                    if (socialMediaHintHand != null)
                    {
                        ObjectBlocking animator = socialMediaHintHand.GetComponent<ObjectBlocking>();
                        animator.setEnabled(true);

                        SceneUtils.setLayer(socialMediaHintHand, GameFlow.MAIN_LAYER);
                    }
                }

                //Force open, swich the action
                if (!showDailyGift)
                {
                    // Without a daily gift, the play button opens the packs menu directly, and its
                    // transitions are prepared with false.
                    GameObject buttonPlay = GameObject.Find("ButtonPlay");
                    buttonPlay.GetComponent<SceneObject>().action = GameAction.MENU_PACKS;
                    SceneUtils.prepareTransitions(buttonPlay,false);
                }
            }
        }
    }
}
