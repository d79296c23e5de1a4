/*
 * Shows one photo at a time from a folder and lets the user step through the photos by button, by
 * a two-second slideshow timer, by hand gesture or by spoken word. Opening a file fills
 * _filesLocation with that file plus the folder's other images. Every navigation path moves the
 * shared index iCounter and loads _filesLocation[iCounter] into ImgObject. Window_Loaded starts a
 * background thread that builds a Navigator and runs its frame loop, so the gesture and voice
 * handlers marshal each change onto the UI thread with Dispatcher.Invoke. The play/pause state
 * lives in btnPlayPause.Tag as the string "play" or "pause".
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;

namespace PerceptualPhotoViewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Maps a zero-based position to an image path; keys run from 0 to Count-1 with no gaps,
        /// and key 0 is the file picked in the dialog.
        /// </summary>
        Dictionary<int, string> _filesLocation;
        /// <summary>
        /// Position of the shown image, from -1 to Count: -1 means stepped back before the first
        /// image, Count means stepped past the last, and neither loads an image.
        /// </summary>
        int iCounter = 0;
        /// <summary>
        /// Drives the slideshow; it is started only when the Tag reads "play" and at least one file
        /// is loaded.
        /// </summary>
        System.Windows.Threading.DispatcherTimer _timer;
        /// <summary>
        /// Created lazily by InitiateGestureInput on the gesture thread, not on the UI thread.
        /// </summary>
        Navigator _navigator = null;

        List<string> _voiceCommands = null;
        public MainWindow()
        {
            InitializeComponent();
            _filesLocation = new Dictionary<int,string>();
            // A DispatcherTimer created here ticks on the UI thread, so _timer_Tick can set
            // ImgObject.Source without Invoke.
            _timer = new System.Windows.Threading.DispatcherTimer();
            _timer.Tick += _timer_Tick;
            _timer.Interval = new TimeSpan(0,0,2);
        }

        /// <summary>
        /// Advances one image and wraps to the start. With three files, index 1 becomes 2 and shows
        /// [2]. Index 2 meets Count-1, so it is set to -1 and then incremented to 0, which shows
        /// [0]. From -1 the index is set to 0 and then incremented, so [1] is shown and [0] is
        /// skipped. With one file, index 0 is reset to -1 and then back to 0, so the same image
        /// reloads on each tick.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (iCounter == -1)
                {
                    iCounter = 0;
                }
                else if (iCounter >= _filesLocation.Values.Count - 1)
                {
                    iCounter = -1;
                }

                if (iCounter < _filesLocation.Values.Count)
                {
                    iCounter++;
                    if (iCounter < _filesLocation.Values.Count)
                    {
                        ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while execution : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the gesture thread, so each branch posts its work to the UI thread with
        /// Dispatcher.Invoke, which waits until that work finishes. Swipe left matches
        /// btnBack_Click and swipe right matches btnForward_Click; thumb up and thumb down match
        /// the two halves of btnPlayPause_Click. Any other label, including the wave that Navigator
        /// also raises, does nothing. An exception inside the invoked action is rethrown by Invoke
        /// and caught here on the gesture thread.
        /// </summary>
        void _navigator_ApplicationGestureAlertEvent(PXCMGesture.Gesture.Label label)
        {
            try
            {
                if (label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT)
                {
                    ImgObject.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (iCounter >= 0)
                        {
                            iCounter--;
                            if (iCounter >= 0)
                            {
                                ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                            }
                        }
                    }));
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT)
                {
                    ImgObject.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (iCounter == -1)
                        {
                            iCounter = 0;
                        }
                        if (iCounter < _filesLocation.Values.Count)
                        {
                            iCounter++;
                            if (iCounter < _filesLocation.Values.Count)
                            {
                                ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                            }
                        }

                    }));
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP)
                {
                    _timer.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (btnPlayPause.Tag.Equals("play") && _filesLocation.Count > 0)
                        {
                            btnPlayPause.Tag = "pause";
                            plpImg.Source = GetImageFromPath("Images/Pause.png");
                            _timer.Start();
                        }

                    }));
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN)
                {
                    _timer.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (btnPlayPause.Tag.Equals("pause"))
                        {
                            btnPlayPause.Tag = "play";
                            plpImg.Source = GetImageFromPath("Images/PlayImg.png");
                            _timer.Stop();
                        }

                    }));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while execution : " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the whole list with the picked file plus each other .jpg, .jpeg or .png file in
        /// its folder. The index is reset to 0, so forward and the timer continue from the picked
        /// file.
        /// </summary>
        private void btnOpenFiles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "Image Files (*.jpeg)|*.jpg|All Files (*.*)|*.*";
                openFileDialog.Title = "Open Image File";
                openFileDialog.ShowDialog();
                // When the dialog is cancelled, FileName stays empty and the current list and
                // image are kept.
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    _filesLocation.Clear();
                    ImgObject.Source = GetImageFromPath(openFileDialog.FileName);

                    string fileToAdd = openFileDialog.FileName;
                    iCounter = 0;
                    int i = iCounter;
                    // The picked file takes key 0, and i continues at 1 for the folder entries.
                    _filesLocation.Add(i++ , fileToAdd);
                    
                    // Lowercasing the whole path makes the extension test ignore case; entries
                    // keep the order that Directory.GetFiles returns.
                    var imageFiles = Directory.GetFiles(Path.GetDirectoryName(fileToAdd)).Where(file => file.ToLower().EndsWith("jpeg") || file.ToLower().EndsWith("jpg")||file.ToLower().EndsWith("png")).ToList();
                    foreach (var imageFile in imageFiles)
                    {
                        // Skips the picked file when the listing returns the same path string; i
                        // grows only on an add, so the keys stay contiguous.
                        if (!_filesLocation.ContainsValue(imageFile))
                        {
                            _filesLocation.Add(i++, imageFile);
                        }
                    }
                    
                }
            }
            catch(Exception ex)
            {
               MessageBox.Show("Error while execution : " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a BitmapImage from a relative or absolute path. UriSource is set between
        /// BeginInit and EndInit because a BitmapImage cannot be changed after initialization.
        /// </summary>
        internal System.Windows.Media.ImageSource GetImageFromPath(string path)
        {
            System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
            bi.BeginInit();
            bi.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            bi.EndInit();
            return bi;
        }

        /// <summary>
        /// Steps back one image. From index 0 the index becomes -1 and the shown image stays; at -1
        /// nothing changes, so the index never drops below -1.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (iCounter >= 0)
                {
                    iCounter--;
                    if (iCounter >= 0)
                    {
                        ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while execution : " + ex.Message);
            }
        }

        /// <summary>
        /// Steps forward one image. With three files, index 2 becomes 3, no image loads, and
        /// further clicks keep the index at 3. From -1 the index is set to 0 and then to 1, so the
        /// first image is skipped.
        /// </summary>
        private void btnForward_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (iCounter == -1)
                {
                    iCounter = 0;
                }
                if (iCounter < _filesLocation.Values.Count)
                {
                    iCounter++;
                    if (iCounter < _filesLocation.Values.Count)
                    {
                        ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while execution : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the thread started in Window_Loaded. The Navigator and its event hookups are
        /// created only while _navigator is null. LoopFrames runs on this same thread, so Navigator
        /// events arrive here rather than on the UI thread.
        /// </summary>
        public void InitiateGestureInput()
        {
            try
            {
                if (_navigator == null)
                {
                    _navigator = new Navigator();
                    _navigator.ApplicationGestureAlertEvent += _navigator_ApplicationGestureAlertEvent;
                    InitializeVoiceCommands();
                }
                _navigator.LoopFrames();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Disposes the Navigator once LoopFrames returns or throws; the field keeps its
                // reference.
                if (_navigator != null)
                {
                    _navigator.Dispose();
                }
                
            }
        }

        /// <summary>
        /// Of these words, the voice handler's switch acts only on next, previous, play and pause.
        /// The others pass the Contains check but match no case.
        /// </summary>
        private void InitializeVoiceCommands()
        {
            _voiceCommands = new List<string>();
            _voiceCommands.Add("next");
            _voiceCommands.Add("previous");
            _voiceCommands.Add("close");
            _voiceCommands.Add("play");
            _voiceCommands.Add("pause");
            _voiceCommands.Add("zoom");
            _voiceCommands.Add("fit");
            _voiceCommands.Add("rotate left");
            _voiceCommands.Add("rotate right");
            _navigator.ApplicationVoiceOnRecognized += _navigator_ApplicationVoiceOnRecognized;
            
        }
        /// <summary>
        /// Runs on the gesture thread. It always echoes the heard text to tbVoiceInput. It then
        /// lowercases the text and, when the text is in _voiceCommands, runs the same index or
        /// play/pause logic as the buttons on the UI thread.
        /// </summary>
        void _navigator_ApplicationVoiceOnRecognized(string command)
        {
            try
            {
                {
                    tbVoiceInput.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        tbVoiceInput.Text = "Listening : "+command;
                        
                     }));

                }
                if (_voiceCommands.Contains(command.ToLower()))
                {
                   switch (command.ToLower())
                    {
                       case "next": { ImgObject.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                            {
                                if (iCounter == -1)
                                {
                                    iCounter = 0;
                                }
                                if (iCounter < _filesLocation.Values.Count)
                                {
                                    iCounter++;
                                    if (iCounter < _filesLocation.Values.Count)
                                    {
                                        ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                                    }
                                }

                          }));
                        break;
                       }

                       case "previous":{ImgObject.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                            {
                                if (iCounter >= 0)
                                {
                                    iCounter--;
                                    if (iCounter >= 0)
                                    {
                                        ImgObject.Source = GetImageFromPath(_filesLocation[iCounter]);
                                    }
                                }

                        }));
                        break;
                       }

                        case "play": {_timer.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                            {
                                if (btnPlayPause.Tag.Equals("play") && _filesLocation.Count > 0)
                                {
                                    btnPlayPause.Tag = "pause";
                                    plpImg.Source = GetImageFromPath("Images/Pause.png");
                                    _timer.Start();
                                }

                            }));
                        break;
                        }
                        case "pause": {_timer.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                        {
                            if (btnPlayPause.Tag.Equals("pause"))
                            {
                                btnPlayPause.Tag = "play";
                                plpImg.Source = GetImageFromPath("Images/PlayImg.png");
                                _timer.Stop();
                            }

                        }));
                            break;
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while executing voice command : " + ex.Message);
            }
        }


        /// <summary>
        /// Runs gesture and voice input on its own thread so the frame loop does not block the UI.
        /// As a background thread, it does not keep the process alive after the window closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Thread gestureThread = new Thread(InitiateGestureInput);
            gestureThread.IsBackground = true;
            gestureThread.Start();
        }

        /// <summary>
        /// Toggles the slideshow by the Tag string. "play" means stopped, so a click starts the
        /// timer and shows the pause icon, but only when files are loaded. "pause" means running,
        /// so a click stops the timer and shows the play icon.
        /// </summary>
        private void btnPlayPause_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnPlayPause.Tag.Equals("play"))
                {
                    if (_filesLocation.Count > 0)
                    {
                        btnPlayPause.Tag = "pause";
                        plpImg.Source = GetImageFromPath("Images/Pause.png");
                        _timer.Start();
                    }
                }
                else if (btnPlayPause.Tag.Equals("pause"))
                {
                    btnPlayPause.Tag = "play";
                    plpImg.Source = GetImageFromPath("Images/PlayImg.png");
                    _timer.Stop();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while execution : " + ex.Message);
            }
        }
    }
}
