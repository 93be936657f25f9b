/*
 * Loads the game's textures, sounds, music and saved high score as a queue of small tasks, then
 * hands over to the splash screen. The constructor and Init set up a scaled background and a
 * progress label. Init queues every load as a closure on taskLoader. Update runs those closures
 * one at a time, on every second frame, and redraws the label between runs. Once the queue reports
 * no tasks left, the state changes to Splash. Init has to queue the tasks before Update runs, or
 * the state ends at once.
 */
using System;
using RushLib;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;

using System.IO;

namespace NekoRush
{
    public class LoadingScreen : NekoState
    {
        private RsSprite background;

        /// <summary>
        /// Filled in Init and drained by Update, one ExecuteNextTask call per task.
        /// </summary>
        private RsTaskLoader taskLoader = new RsTaskLoader();
        /// <summary>
        /// Added to the state in Init and rewritten on each Update with the percentage and the name
        /// of the next task.
        /// </summary>
        private RsString completePercent = new RsString("0% Loaded");

        //Used to wait to load
        private bool shouldLoadTask = true;

        public LoadingScreen()
        {
            // The same clear color is set again in Init.
            RsEngine.Get().RenderSettings.ClearScreenColor = RsColor.FromByteValues(145, 224, 242, 255);

            background = new RsSprite(128, 128, "/Application/gameart/nibs.png");
            RsAnimation bgAnimation = new RsAnimation(background);
            bgAnimation.AddFrame(0, 0, 128, 128, 0);
            background.AddAnimation("idle", bgAnimation);
            background.PlayAnimation("idle");

            this.AddEntity(background);
        }


        protected override void Init()
        {
            base.Init();

            RsEngine.Get().RenderSettings.ClearScreenColor = RsColor.FromByteValues(145, 224, 242, 255);

            // Scaled 2x in both axes, so the 128x128 frame draws at 256x256.
            background.X = RsEngine.Get().ScreenWidth / 2;
            background.Y = 250;
            background.ScaleY = 2.0f;
            background.ScaleX = 2.0f;

            // Added in Init rather than in the constructor, so the label joins the state only once
            // Init runs.
            this.AddEntity(completePercent);

            // Each task is a closure that runs only when ExecuteNextTask reaches it; the second
            // argument is the label that GetNextTaskName returns while the task waits.
            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().TextureManager.LoadTexture("/Application/gameart/splash.png", "Default");
                }
            ), "Loading Textures");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().TextureManager.LoadTexture("/Application/gameart/cats_menu_hud.png", "Default");
                }
            ), "Loading Textures");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().TextureManager.LoadTexture("/Application/gameart/levelassets/modern_set_01.png", "Default");
                }
            ), "Loading Textures");

            //SOUND
            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    // These paths must match the ones later passed to PlaySound, such as hit.wav
                    // in Panda_Dead and BulletHanglider and treat.wav in TreatManager.
                    RsEngine.Get().Sound.SFX.LoadSound("/Application/gameart/sound/dash.wav");
                }
            ),"Loading Sounds");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.SFX.LoadSound("/Application/gameart/sound/jump.wav");
                }
            ), "Loading Sounds");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.SFX.LoadSound("/Application/gameart/sound/treat.wav");
                }
            ), "Loading Sounds");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.SFX.LoadSound("/Application/gameart/sound/hit.wav");
                }
            ), "Loading Sounds");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.SFX.LoadSound("/Application/gameart/sound/meow_01.wav");
                }
            ), "Loading Sounds");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.SFX.LoadSound("/Application/gameart/sound/meow_02.wav");
                }
            ), "Loading Sounds");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.Music.Load("/Application/gameart/sound/gameMusic.mp3");
                }
            ), "Loading Music");

            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    RsEngine.Get().Sound.Music.Load("/Application/gameart/sound/menuMusic.mp3");
                }
            ), "Loading Music");

            //Setup game save file
            taskLoader.AddTask(new RushLoadingTask(
                () =>
                {
                    // On first run the file is created holding "0", so the read below finds a file
                    // and sets HighScore to 0.
                    if (!File.Exists("/Documents/score.nr"))
                    {
                        System.IO.StreamWriter myfile = File.CreateText("/Documents/score.nr");
                        myfile.Write("0");
                        myfile.Close();
                    }

                    // Only the read is guarded; an exception from creating the file above is not
                    // caught here.
                    try
                    {
                        StreamReader myfile = new StreamReader("/Documents/score.nr");
                        string line = myfile.ReadLine();
                        int score;
                        // An empty file makes ReadLine return null, and TryParse fails on null or
                        // non-numeric text, so both cases give a HighScore of 0.
                        if (int.TryParse(line, out score))
                        {
                            GlobalHooks.HighScore = score;
                        }
                        else
                        {
                            GlobalHooks.HighScore = 0;
                        }
                        myfile.Close();
                    }
                    catch (Exception ex)
                    {
                        // On a read error the exception is only logged, and HighScore keeps its
                        // previous value, which is 0 for an unset static int.
                        Console.WriteLine("Exception: " + ex.Message);
                    }
                }
            ), "Loading Saved Data");



            // Centered using the width of the starting text; Update centers it again each time the
            // text changes.
            completePercent.X = RsEngine.Get().ScreenWidth / 2 - completePercent.Width / 2;
            completePercent.Y = 450;

            completePercent.TextColor = new RsColor(0.3f, 0.3f, 0.3f, 1.0f);
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            // Twelve tasks are queued, and the state change happens only on the first Update that
            // finds none left.
            if (!taskLoader.HasTasks())
            {
                RsEngine.Get().State.ChangeState(new Splash());
            }
            else
            {
                // For example, a fraction of 0.25 produces "25.00% Loaded( Loading Sounds )"; the
                // label is set before the task runs, so it names the task about to load.
                completePercent.SetText((taskLoader.GetPercentageComplete() * 100.0f).ToString("0.00") + "% Loaded( " + taskLoader.GetNextTaskName() + " )");

                completePercent.X = RsEngine.Get().ScreenWidth / 2 - completePercent.Width / 2;

                // The flag starts true and flips before the test, so the first Update runs nothing
                // and every second one runs a task: Updates 2, 4, …, 24 run the twelve tasks and
                // Update 25 moves to Splash.
                shouldLoadTask = !shouldLoadTask;
                if (shouldLoadTask)
                {
                    taskLoader.ExecuteNextTask();
                }
            }
        }
    }
}
