// Stand-in for Unity's UI graphics: the values the scripts set, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public override string ToString() => base.ToString() + $", sprite {sprite?.name ?? "none"}, fill {fillAmount:0.##}";
    }

    public class Text : Behaviour
    {
        public string text = "";
        public override string ToString() => base.ToString() + ", text \"" + text + "\"";
    }
}
