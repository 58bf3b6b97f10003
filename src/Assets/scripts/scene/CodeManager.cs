/*
 * Handles redeemable codes. startValidation checks the code locally, then starts an encrypted web
 * request and sets a timeout in game steps. checkStatus has to be called once per step; it checks
 * whether the request has finished and then hands the reply to processWebClientResponse. A
 * decrypted OK/G reply gives 50, 100 or 200 gems and marks the code as used; every other outcome
 * shows the invalid-code prompt.
 */
using UnityEngine;

namespace scene {
    public class CodeManager {
        private WebClient webClient = null;
        private int webClientTimeout = 0;

        public void startValidation(string code) {
            bool valid = true;
            // Only ASCII digits and letters pass, and an empty code passes this loop because it
            // has no characters.
            foreach (char c in code.ToCharArray()) {
                if (c >= '0' && c <= '9') {
                    continue;
                }
                if (c >= 'A' && c <= 'Z') {
                    continue;
                }
                if (c >= 'a' && c <= 'z') {
                    continue;
                }
                valid = false;
                break;
            }

            // Once a code has been redeemed, every later code is refused without any request being
            // made.
            if (Configs.isCodeUsed()) {
                valid = false;
            }

            if (!valid) {
                ScenePrompt.prepareAndShowPromptBad("INVALID_CODE_1", string.Empty, GameAction.CLOSE_PROMPT);
                return;
            }

            string url = EncryptManager.encryptCode(code);
            webClient = new WebClient();
            webClient.setCode(code);
            webClient.startURLRequest(PlatformSpecifics.VALIDATE_CODE_URL + url);

            // Ten seconds' worth of game steps; checkStatus counts this down once per call.
            webClientTimeout = GameFlow.STEPS_PER_SECOND * 10;
        }

        public void checkStatus() {
            if (webClient == null) {
                return;
            }

            if (webClientTimeout > 0) {
                webClientTimeout--;
                // The request is checked only when the counter reaches a whole second. If
                // STEPS_PER_SECOND were 30, that happens at 270, 240 and so on down to 0.
                if (webClientTimeout % GameFlow.STEPS_PER_SECOND == 0) {
                    if (webClient.isDone()) {
                        string response = webClient.getResponse();
                        processWebClientResponse(response, webClient.getCode());
                        webClient = null;
                        webClientTimeout = 0;
                    }
                }
            } else {
                webClient = null;
                webClientTimeout = 0;
                processWebClientResponse(string.Empty, string.Empty);
            }
        }

        private void processWebClientResponse(string response, string code) {
            string[] results = EncryptManager.decryptResponse(response, code);
            // Only a three-part reply whose first two parts are "OK" and "G" and whose third
            // matches one of the three strings gives a reward; anything else, a null reply
            // included, reaches the prompt below.
            if (results != null && results.Length == 3) {
                if ("OK".Equals(results[0])) {
                    if ("G".Equals(results[1])) {
                        string value = results[2];
                        if ("5d".Equals(value)) {
                            rewardGems(50);
                            return;
                        }
                        if ("1h".Equals(value)) {
                            rewardGems(100);
                            return;
                        }
                        if ("2h".Equals(value)) {
                            rewardGems(200);
                            return;
                        }
                    }
                }
            }

            ScenePrompt.prepareAndShowPromptBad("INVALID_CODE_1", string.Empty, GameAction.CLOSE_PROMPT);
        }

        private void rewardGems(int gems) {
            // Only the three amounts that processWebClientResponse uses are accepted; any other
            // value does nothing at all.
            if (gems == 50 || gems == 100 || gems == 200) {
                ScenePrompt.prepareAndShowPromptGood("VALID_CODE_1", "VALID_CODE_2", GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS, gems);
                Configs.addTotalCoins(gems);
                // Only the 200-gem reward also removes the banner.
                if (gems >= 200) {
                    AdsManager.removeBanner();
                }

                // Marking the code as used makes later startValidation calls fail. The code
                // buttons and their halo are moved to the hidden layer so they can't be pressed
                // again.
                Configs.setCodeUsed(true);
                GameObject codesButton = GameObject.Find("ButtonOK");
                SceneUtils.prepareTransitions(codesButton, true);
                SceneUtils.setLayer(GameObject.Find("ButtonCodes"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("ButtonCodesHalo"), GameFlow.HIDDEN_LAYER);
            }
        }
    }
}
