// Small working replacements for three plug-ins: TextMesh Pro's text (TMPro), Spine's skeleton animator,
// which keeps the skin it is given (Spine.Unity), and UniRx's reactive bool.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}

namespace Spine
{
    [Serializable]
    public class Skeleton
    {
        public string skin;

        public void SetSkin(string skinName)
        {
            skin = skinName;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimator : Behaviour
    {
        public Skeleton Skeleton = new Skeleton();
    }
}

namespace UniRx
{
    public class BoolReactiveProperty
    {
        public bool Value;

        public BoolReactiveProperty(bool initialValue)
        {
            Value = initialValue;
        }
    }
}
