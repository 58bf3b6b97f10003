/*
 * A banner's calls: init, availability check, show, hide, destroy, GUI drawing and clicks.
 */
namespace scene
{
	public interface IBannerAds
	{
		bool init();
		bool isAdAvailable();
		void OnGUI();
		void show();
		void hide();
		void destroy();
		void OnClicked(int x, int y);
	}
}
