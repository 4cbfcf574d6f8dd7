/*
 * Sets up the 1280×720 window with 4× multisampling and registers the gamer services and screen
 * manager components, which do the per-frame work. Draw only clears to black before they draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace fenlafen
{
    public class NetworkStateManagementGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;


        public NetworkStateManagementGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this); 
        
            graphics.PreferMultiSampling = true;
            // This handler runs while device settings are prepared and forces a sample count of 4
            // on top of PreferMultiSampling.
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(graphics_PreparingDeviceSettings);
  
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            IsFixedTimeStep = true;
            graphics.ApplyChanges();

            Components.Add(new GamerServicesComponent(this));

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
           
        }

        void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
        }
        
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
