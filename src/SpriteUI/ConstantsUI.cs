/*
 * Shared sizes for editor drawing: corner handles, centre marker, a rotation circle of diameter
 * 200, and thumbnail spacing.
 */
namespace GameWizard.SpriteUI
{
	public class ConstantsUI
	{
		public const float CORNER_SIZE = 6;
		public const float CENTER_SIZE = 16;
		public const float CENTER_WIDTH = 2;
		public const float ROTATION_CIRCLE_RADIUS = 100;
		public const float ROTATION_CIRCLE_DIAMETER = ROTATION_CIRCLE_RADIUS * 2;

		public const int THUMB_SPACE = 6;

		public ConstantsUI()
		{
		}
	}
}
