// Stand-in for NGUI's UISlider: a progress bar the player could drag (value 0..1).
public class UISlider : UIProgressBar
{
}
