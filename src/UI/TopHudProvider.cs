/*
 * Holds a reference to the top HUD view: one caller stores it and others read it back, getting
 * null until it has been set.
 */
namespace BravoNor.UI
{
    public class TopHudProvider
    {
        private HudView TopHud;


        public void SetTopHud(HudView hudView)
        {
            TopHud = hudView;
        }
        
        public HudView GetTopHud()
        {
            return TopHud;
        }
    }
}
