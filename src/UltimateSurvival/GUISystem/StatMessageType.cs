/*
 * The survival stats a stat message can concern: hunger or thirst.
 */
namespace UltimateSurvival.GUISystem
{
    public enum StatMessageType
    {
        Hunger,
        Thirst,
    }
}
