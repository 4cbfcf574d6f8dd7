/*
 * Stand-in for MonoGame's Video and VideoPlayer, which throw NotImplementedException on DesktopGL.
 * It declares both again in the game's assembly (the compiler takes these over MonoGame's, warning
 * CS0436) and reads the xnb that the content pipeline's VideoProcessor writes. A video keeps its
 * size, length and frame rate and shows as a blank texture of its size; no frames are decoded.
 * The player keeps its state, looping and volume and hands out the texture of its video.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        public float FramesPerSecond { get; internal set; }
        internal Texture2D texture;
    }

    public sealed class VideoPlayer
    {
        Video video;

        public MediaState State { get; private set; }
        public bool IsLooped { get; set; }
        public float Volume { get; set; }

        public void Play(Video video)
        {
            this.video = video;
            State = MediaState.Playing;
        }

        public void Pause()
        {
            State = MediaState.Paused;
        }

        public void Resume()
        {
            State = MediaState.Playing;
        }

        public void Stop()
        {
            State = MediaState.Stopped;
        }

        public Texture2D GetTexture()
        {
            return video.texture;
        }
    }

    //! reads what VideoProcessor writes: file name, length in ms, width, height, frame rate, soundtrack
    class VideoReader : ContentTypeReader<Video>
    {
        //! a disposed game drops the readers registered with ContentTypeReaderManager, so a second
        //! game registers this one again
        [ModuleInitializer]
        internal static void Register()
        {
            ContentTypeReaderManager.AddTypeCreator("Microsoft.Xna.Framework.Content.VideoReader", () => new VideoReader());
        }

        protected override Video Read(ContentReader input, Video existingInstance)
        {
            input.ReadObject<string>();
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadObject<int>());
            video.Width = input.ReadObject<int>();
            video.Height = input.ReadObject<int>();
            video.FramesPerSecond = input.ReadObject<float>();
            input.ReadObject<int>();

            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            video.texture = new Texture2D(graphics.GraphicsDevice, video.Width, video.Height);
            Color[] black = new Color[video.Width * video.Height];
            Array.Fill(black, Color.Black);
            video.texture.SetData(black);
            return video;
        }
    }
}
