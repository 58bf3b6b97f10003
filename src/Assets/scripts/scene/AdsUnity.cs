#define UNITY_ADS

#if UNITY_ADS

using UnityEngine;

namespace scene{
public class AdsUnity: AdsFullScreenBase{


}

}

#endif
