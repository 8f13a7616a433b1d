// Stand-in for Unity's UI: the state these scripts use and the events of taps and drags.
using UniRx;

namespace UnityEngine.UI;

public class Image : Component {
    public Sprite sprite;
    public Color color = new(1, 1, 1, 1);
    public bool raycastTarget = true;
}

public class Text : Component {
    public string text;
}

public class Slider : Component {
    float current;
    public Subject<float> onValueChanged = new Subject<float>();

    public float value {
        get => current;
        set { if (value != current) onValueChanged.OnNext(current = value); }
    }
}

public class Button : Component {
    public Subject<Unit> onClick = new Subject<Unit>();
    protected override void Copied() => onClick = new Subject<Unit>();
}
