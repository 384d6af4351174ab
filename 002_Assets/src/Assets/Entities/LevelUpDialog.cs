/*
 * Dialog item built with base flag true and GeneralWhite background.
 */
namespace Assets.Entities
{
	public class LevelUpDialog : DialogItem
	{
		public LevelUpDialog()
            : base(true, Background.GeneralWhite)
		{   
		}
	}
}
