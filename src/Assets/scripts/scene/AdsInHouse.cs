/*
 * A banner drawn with Unity immediate-mode GUI from textures in Resources, cycling through game
 * IDs supplied by PlatformSpecifics. init fails when there are no game IDs; otherwise it sizes the
 * banner and loads the first image. OnGUI rechecks the screen size and draws while visible. show
 * changes the image at most every 30 seconds, and a click inside the drawn rect triggers
 * OPEN_BANNER for the current game.
 */
using model;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace scene
{
	public class AdsInHouse : IBannerAds
	{
		private Texture image;
		private Rect position;
		private int screenWidth;
		private int screenHeight;
		/// <summary>
		/// Countdown that limits screen-size checks to every eleventh call of checkScrenSize.
		/// </summary>
		private int testScreenSize;
		private readonly int testScreenSizeMax = 10;
		private bool visible;
		private int currentGameId;
		private DateTime lastReload;
		private int secondsToReload = 30;
		public bool init()
		{
			List<int> possibileIds = PlatformSpecifics.getPossibileGameIDs();
			if (possibileIds == null || possibileIds.Count == 0)
			{
				return false;
			}
			this.checkScrenSize();
			this.reloadBanner(true);
			return true;
		}
		private void reloadBanner(bool load)
		{
			// With load true, the image always advances. Otherwise a call within secondsToReload
			// of the last reload keeps the current image.
			if (!load && this.lastReload.AddSeconds(this.secondsToReload).CompareTo(DateTime.Now) > 0)
			{
				return;
			}
			this.lastReload = DateTime.Now;
			this.currentGameId = PlatformSpecifics.getBannerNextGameID(this.currentGameId);
			// The path is Textures/BannerImageGame plus the ID, e.g. BannerImageGame3. The as cast
			// gives null when the asset is missing or is not a texture.
			this.image = (Resources.Load("Textures/BannerImageGame" + this.currentGameId) as Texture);
		}
		private void checkScrenSize()
		{
			// With testScreenSizeMax 10, one call checks, the next 10 calls only count down, and
			// then the next check runs.
			if (this.testScreenSize > 0)
			{
				this.testScreenSize--;
				return;
			}
			this.testScreenSize = this.testScreenSizeMax;
			int newScreenWidth = Screen.width;
			int newScreenHeight = Screen.height;
			if (newScreenWidth == this.screenWidth && newScreenHeight == this.screenHeight)
			{
				return;
			}
			this.screenWidth = Screen.width;
			this.screenHeight = Screen.height;
			// The banner is 60% of the width and one 6.4th of the height, centered at the bottom.
			// For example, 1920x1080 gives 1152x168 at (384, 912).
			int w = (int)(this.screenWidth * 0.6f);
			int h = (int)(this.screenHeight / 6.4f);
			this.position = new Rect((this.screenWidth - w) / 2, this.screenHeight - h, w, h);
		}
		public bool isAdAvailable()
		{
			return true;
		}
		public void OnGUI()
		{
			this.checkScrenSize();
			if (this.visible)
			{
				GUI.DrawTexture(this.position, this.image);
			}
		}
		public void show()
		{
			this.reloadBanner(false);
			this.visible = true;
		}
		public void OnClicked(int x, int y)
		{
			if (!this.visible)
			{
				return;
			}
			if (x < this.position.x || x > this.position.xMax)
			{
				return;
			}
			// The rect uses top-origin GUI coordinates, so y is flipped against the screen height
			// before testing, which treats the click position as bottom-origin.
			y = this.screenHeight - y;
			if (y < this.position.y || y > this.position.yMax)
			{
				return;
			}
			PerformAction.performAction(GameAction.OPEN_BANNER, this.currentGameId, GameSound.BUTTON_NORMAL);
		}
		public void hide()
		{
			this.visible = false;
		}
		public void destroy()
		{
		}
	}
}
