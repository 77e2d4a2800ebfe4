/*
 * Drives a WPF window that gathers log files into a list, builds a configurable text report from
 * them and plots per-event measurements. Slow work runs on thread-pool threads started with
 * delegate BeginInvoke: AddLogsInPath walks folders, DoParseLogs reads and parses logs and fills
 * the report, and DoCheckForUpdate runs the update check. Workers touch controls only through
 * Dispatcher.Invoke. They stop when the UI clears the shared flags m_ReadingLogs or m_parsingLogs.
 * Completion callbacks restore the buttons, and plotting reuses DoParseLogs in graph mode before
 * Plot reads m_logs on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Windows.Controls.DataVisualization.Charting;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Interaction logic for the main window.
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// Set on the UI thread when a folder read starts and cleared by ResetUI. AddLogsInPath
        /// polls it between files and folders, so clearing it is how a second click on the read
        /// button cancels the walk.
        /// </summary>
        private bool                                 m_ReadingLogs;
        /// <summary>
        /// True while DoParseLogs may run. GenerateReport uses it as a start/stop toggle, and the
        /// worker checks it before each log, so clearing it ends parsing early. buttonPlot_Click
        /// must set it before PreparePlot, or DoParseLogs returns at once with no logs.
        /// </summary>
        private bool                                 m_parsingLogs;
        /// <summary>
        /// Blocks a second plot while one is being prepared. PreparePlot and Plot clear it when the
        /// graph is shown, when plotting fails or when there is nothing to plot.
        /// </summary>
        private bool                                 m_plottingLogs;
        /// <summary>
        /// Set only by the manual update button, so CheckForUpdateComplete shows the update dialog
        /// even when no newer version is reported. It is cleared once the result has been handled.
        /// </summary>
        private bool                                 m_forceUpdateReport;
        /// <summary>
        /// Counts candidate .log files that CheckLogIsACPLog rejected during one folder read or one
        /// drop. It is reset at the start of each, and a message box shows it when it is not zero.
        /// </summary>
        private int                                  m_nonACPLogFileCount;
        /// <summary>
        /// Caption of the chosen graph option, copied in buttonPlot_Click and used by Plot as the
        /// graph window's title.
        /// </summary>
        private string                               m_graphTitle;
        /// <summary>
        /// Graph choices. Values without the AllLogs suffix plot every event of the selected log
        /// against time of day. AllLogs values plot one averaged point per log against its start
        /// date. NoSelection marks the header and spacer rows of the combo box.
        /// </summary>
        private enum GraphType {
            NoSelection,
            FWHM,
            FWHMAvgAllLogs,
            PointErrorObj,
            PointErrorObjAllLogs,
            PointErrorCntr,
            PointErrorCntrAllLogs,
            GuiderStartUpTime,
            GuiderStartUpTimeAllLogs,
            GuiderSettleTime,
            GuiderSettleTimeLogAllLogs,
            FilterChangeTime,
            FilterChangeTimeAllLogs,
            PtExpSolveTime,
            PtExpSolveTimeAllLogs,
            SlewTimeTgts,
            SlewTimeTgtsAllLogs
        }
        /// <summary>
        /// These delegate types let the methods be started with BeginInvoke, which runs them on a
        /// thread-pool thread and calls the given AsyncCallback on a pool thread when they finish.
        /// </summary>
        private delegate void                        CheckForUpdate();
        private CheckForUpdate                       m_checkForUpdateOp;
        private delegate void                        ReadLogsInPath( string path );
        private ReadLogsInPath                       m_readLogsOp;
        private delegate void                        ParseLogs( string path, bool forGraph );
        private ParseLogs                            m_parseLogsOp;
        /// <summary>
        /// Non-null only while an update check is running. buttonUpdate_Click uses that to refuse a
        /// second check, and CheckForUpdateComplete sets it back to null.
        /// </summary>
        private AppVersionChecker                    m_appVersionChecker;
        private AppSettings                          m_appSettings;
        /// <summary>
        /// Holds the reader from the most recent CheckLogIsACPLog call and is overwritten by each
        /// check; ReadLogAndParse uses a local reader instead.
        /// </summary>
        private LogReader                            m_logReader;
        /// <summary>
        /// Replaced by each DoParseLogs run with the logs whose IsACPLog is true, sorted when the
        /// settings ask for it. Plot reads it afterwards, so it reflects the most recent parse.
        /// </summary>
        private List<Log>                            m_logs;
        private LogComparer                          m_compareLogs;
        private LogComparerDesc                      m_compareLogsDesc;
        /// <summary>
        /// Label/value pairs bound as the graph's DataSource. Plot creates a fresh list for each
        /// graph and PlotLog appends to it.
        /// </summary>
        private List<KeyValuePair<String, Object>>   m_grData;
        /// <summary>
        /// Rows of the graph combo box: the key is the GraphType to plot and the value is the
        /// caption shown. Order matters because the constructor selects index 1.
        /// </summary>
        private List<KeyValuePair<GraphType, string>>m_graphOptions;
        private GraphType                            m_graphType;
        /// <summary>
        /// Blinks the two first-run hint arrows without end until the timer removes their canvases.
        /// </summary>
        private Storyboard                           m_storyboard;
        /// <summary>
        /// Fires seven seconds after DoAnimations enables it and removes the first-run hint
        /// canvases; the tick handler disables it again, so it acts once.
        /// </summary>
        private DispatcherTimer                      m_timer;
        /// <summary>
        /// Overlay canvases for the first-run hints. They are created only in Window_Loaded on the
        /// first run and stay null otherwise; the timer that clears them is enabled only on that
        /// same path.
        /// </summary>
        private Canvas                               m_canvasLogList;
        private Canvas                               m_canvasGenerateReport;

        /// <summary>
        /// Loads stored folders into the path combo box, builds the graph options and prepares the
        /// hint timer; the hints themselves are shown later, in Window_Loaded.
        /// </summary>
        public MainWindow() {
            InitializeComponent();
            m_forceUpdateReport = false;
            m_graphType = GraphType.NoSelection;
            // With this window as the application's main window and ShutdownMode set to
            // OnMainWindowClose, closing it ends the process even while graph windows opened by
            // Plot are still showing.
            Application.Current.MainWindow = this;
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            m_appSettings = new AppSettings();
            // ReadRegistry fills DocRoot and LogDir. Each non-empty one becomes a path choice, and
            // LogDir is preselected.
            m_appSettings.ReadRegistry();
            if ( !string.IsNullOrEmpty( m_appSettings.DocRoot ))
                comboBoxPath.Items.Add( m_appSettings.DocRoot );
            if ( !string.IsNullOrEmpty( m_appSettings.LogDir )) {
                comboBoxPath.Items.Add( m_appSettings.LogDir );
                comboBoxPath.SelectedValue = m_appSettings.LogDir;
            }
            // The last folder picked in the browse dialog goes first and is selected, overriding
            // LogDir. If it is already in the list it is not inserted again, and index 0 is still
            // selected, which is then whatever entry comes first.
            if ( !string.IsNullOrEmpty( Properties.Settings.Default.MostRecentSearchDir )) {
                if ( !IsInList( comboBoxPath.Items, Properties.Settings.Default.MostRecentSearchDir ))
                    comboBoxPath.Items.Insert( 0, Properties.Settings.Default.MostRecentSearchDir );
                comboBoxPath.SelectedIndex = 0;
            }

            // Caption rows keyed NoSelection act as headers and a blank spacer. Picking one makes
            // PreparePlot do nothing except clear the busy flags.
            m_graphOptions = new List<KeyValuePair<GraphType, string>>();
            m_graphOptions.Add( new KeyValuePair<GraphType,string>( GraphType.NoSelection, "Graphs for the selected log:" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.FWHM, "  FWHM measurements" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.PointErrorObj, "  Pointing errors (object slew)" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.PointErrorCntr, "  Pointing errors (center slew)" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.GuiderStartUpTime, "  Guider start-up times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.GuiderSettleTime, "  Guider settle times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.FilterChangeTime, "  Filter change times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.PtExpSolveTime, "  Pointing exp/plate solve times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.SlewTimeTgts, "  Slew times (targets)" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.NoSelection, "" ));
            m_graphOptions.Add( new KeyValuePair<GraphType,string>( GraphType.NoSelection, "Graphs for all logs:" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.FWHMAvgAllLogs, "  Average FWHM measurements" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.PointErrorObjAllLogs, "  Avg pointing error (object slew)" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.PointErrorCntrAllLogs, "  Avg pointing errors (center slew)" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.GuiderStartUpTimeAllLogs, "  Avg guider start-up times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.GuiderSettleTimeLogAllLogs, "  Avg guider settle times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.FilterChangeTimeAllLogs, "  Avg filter change times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.PtExpSolveTimeAllLogs, "  Avg pointing exposure/plate solve times" ));
            m_graphOptions.Add( new KeyValuePair<GraphType, string>( GraphType.SlewTimeTgtsAllLogs, "  Avg slew times (targets)" ));

            // DisplayMemberPath and SelectedValuePath point at the KeyValuePair members, so
            // SelectedValue yields the GraphType. Index 1 preselects the single-log FWHM graph and
            // skips the header row.
            comboBoxGraphs.ItemsSource = m_graphOptions;
            comboBoxGraphs.DisplayMemberPath = "Value";
            comboBoxGraphs.SelectedValuePath = "Key";
            comboBoxGraphs.SelectedIndex = 1;

            // The timer is only configured here; DoAnimations is the one place that starts it.
            m_timer = new DispatcherTimer();
            m_timer.Interval = TimeSpan.FromMilliseconds( 7000 );
            m_timer.Tick += new EventHandler( m_timer_Tick );
        }

        /// <summary>
        /// Called when the read logs button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReadLogs_Click( object sender, RoutedEventArgs e ) {
            // The button doubles as Stop. A click during a read clears m_ReadingLogs through
            // ResetUI, and the worker sees this at its next check.
            if (m_ReadingLogs) {
                ResetUI();
                return;
            }

            // The caption and flag change before the path is validated, so each early return below
            // must call ResetUI to undo them.
            buttonReadLogs.Content = "Stop";
            m_ReadingLogs = true;
            string pathToUse = "";
            // SelectedValue is null when the user typed a path instead of picking one, so the
            // typed text is used; an empty entry cancels.
            if ( comboBoxPath.SelectedValue == null ) {
                if (string.IsNullOrEmpty(comboBoxPath.Text)) {
                    ResetUI();
                    return;
                } else
                    pathToUse = comboBoxPath.Text;

            } else {
                if ( string.IsNullOrEmpty( comboBoxPath.SelectedValue.ToString() )) {
                    ResetUI();
                    return;
                }
                pathToUse = comboBoxPath.SelectedValue.ToString();
                // The Contains check keeps exact duplicates out of the path list.
                if ( !comboBoxPath.Items.Contains( pathToUse )) {
                    comboBoxPath.Items.Add( pathToUse );
                }
            }

            // The counter is reset here and shown by ReadLogsComplete once the whole folder tree
            // has been walked.
            m_nonACPLogFileCount = 0;
            m_readLogsOp = new ReadLogsInPath( AddLogsInPath );
            // AddLogsInPath runs on a pool thread and recurses into subfolders; ReadLogsComplete
            // restores the button and title afterwards.
            m_readLogsOp.BeginInvoke( pathToUse, new AsyncCallback( ReadLogsComplete ), null );
        }

        /// <summary>
        /// Browse for a folder to load logs from.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPath_Click( object sender, RoutedEventArgs e ) {
            // The folder dialog opens at the selected path when that folder exists. A chosen
            // folder is added and selected, and it is saved as MostRecentSearchDir so the
            // constructor lists it first on the next start.
            System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            if ( comboBoxPath.Items.Count > 0 && comboBoxPath.SelectedIndex != -1 &&
                Directory.Exists( comboBoxPath.SelectedValue.ToString() ))
                    folderDlg.SelectedPath = comboBoxPath.SelectedValue.ToString();
            System.Windows.Forms.DialogResult res = folderDlg.ShowDialog();
            if ( res == System.Windows.Forms.DialogResult.OK ) {
                comboBoxPath.Items.Add( folderDlg.SelectedPath );
                comboBoxPath.SelectedValue = folderDlg.SelectedPath;
                Properties.Settings.Default.MostRecentSearchDir = folderDlg.SelectedPath;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Browse for a log to open.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLog_Click( object sender, RoutedEventArgs e ) {
            // Adds one .log file picked by the user. The file is read in full and validated on the
            // UI thread before it joins the list, and duplicates are found by exact,
            // case-sensitive path comparison in IsInList.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            if ( comboBoxPath.Items.Count > 0 && comboBoxPath.SelectedIndex != -1 &&
                Directory.Exists( comboBoxPath.SelectedValue.ToString() ))
                dlg.InitialDirectory = comboBoxPath.SelectedValue.ToString();
            dlg.Multiselect = false;
            dlg.DefaultExt = ".log";
            dlg.Filter = "LOG|*.log";
            bool? result = dlg.ShowDialog();

            if ( result == false ) {
                return;
            }
            // Validation comes before the duplicate check, so choosing a file already in the list
            // still reads the whole file before the duplicate message appears.
            if (!CheckLogIsACPLog( dlg.FileName )) {
                MessageBox.Show( "The selected log is not a valid ACP log", "Log Not Added" );
                return;
            }

            if ( !IsInList( listBoxLogs.Items, dlg.FileName )) {
                listBoxLogs.Items.Add( dlg.FileName );
                labelLogCount.Content = "Number of logs found: " + listBoxLogs.Items.Count.ToString();
            } else
                MessageBox.Show( "The selected log is already in the list", "Log Not Added" );
        }

        /// <summary>
        /// Selecting a log starts a single-log report. Because GenerateReport toggles, a selection
        /// change while any parse is running stops that parse instead of starting a new one.
        /// </summary>
        private void listBoxLogs_SelectionChanged( object sender, SelectionChangedEventArgs e ) {
            if ( listBoxLogs.SelectedIndex != -1 )
                GenerateReport( listBoxLogs.SelectedValue.ToString() );
        }

        /// <summary>
        /// An empty list shows instructions instead of starting a parse. A null path tells
        /// DoParseLogs to use every listed log.
        /// </summary>
        private void buttonReportAll_Click( object sender, RoutedEventArgs e ) {
            if ( listBoxLogs.Items.Count == 0 ) {
                MessageBox.Show( "Before generating a report you must add one or more ACP logs to the list.\n" +
                    "You may either:\n\n" +
                    "1. Click the 'Add All Logs In Path' button to automatically add all logs found\n" +
                    "    in the directory structure indicated by the Path parameter\n" +
                    "2. Add a single log file using the 'Add Single Log' button\n" +
                    "3. Drag files into the logs list using Windows Explorer", "Unable to generate report" );
                return;
            }
            GenerateReport( null );
        }

        /// <summary>
        /// Only the list and its count are cleared; the current report and the raw log view keep
        /// their contents.
        /// </summary>
        private void buttonClearLogList_Click( object sender, RoutedEventArgs e ) {
            listBoxLogs.Items.Clear();
            labelLogCount.Content = "Number of logs found: 0";
        }

        /// <summary>
        /// Removing the selected log empties the raw log view. Selecting index 0 afterwards raises
        /// SelectionChanged, which starts a report for the new first log.
        /// </summary>
        private void MenuItemRemoveLog_Click( object sender, RoutedEventArgs e ) {
            if ( listBoxLogs.Items.Count > 0 && listBoxLogs.SelectedIndex != -1 ) {
                listBoxLogs.Items.RemoveAt( listBoxLogs.SelectedIndex );
                listBoxLog.Items.Clear();
                if ( listBoxLogs.Items.Count > 0 )
                    listBoxLogs.SelectedIndex = 0;
                labelLogCount.Content = "Number of logs found: " + listBoxLogs.Items.Count.ToString();
            }
        }

        /// <summary>
        /// DoParseLogs reads the report switches from Properties.Settings.Default each time it
        /// runs, so the next report uses whatever values are stored when it starts.
        /// </summary>
        private void buttonConfigReport_Click( object sender, RoutedEventArgs e ) {
            ConfigReport dlg = new ConfigReport();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Writes each report line to a text file on the Desktop. The name comes from the current
        /// long time string with colons removed, so 10:15:30 becomes 101530. That string follows
        /// the current culture, so other characters may remain. Any exception is shown in a message
        /// box rather than thrown.
        /// </summary>
        private void buttonSaveReport_Click( object sender, RoutedEventArgs e ) {
            if ( listBoxReport.Items.Count == 0 )
                return;
            try {
                string now = DateTime.Now.ToLongTimeString();
                now = now.Replace( ":", "" );
                string file = Environment.GetFolderPath( Environment.SpecialFolder.Desktop ) + "\\" +
                    "ACPLogReport" + now + ".txt";
                using ( StreamWriter writer = new StreamWriter( file ) ) {
                    foreach ( string line in listBoxReport.Items )
                        writer.WriteLine( line );
                }
                MessageBox.Show( "Report saved on your Desktop as ACPLogReport" + now + ".txt", "Log Report Saved" );
            } catch ( Exception ers ) {
                MessageBox.Show( ers.Message, "Error Saving Report" );
            }
        }

        /// <summary>
        /// Only data that carries a file drop list gets the Copy effect.
        /// </summary>
        private void listBoxLogs_DragEnter( object sender, DragEventArgs e ) {
            if ( e.Data != null && ((DataObject)e.Data).ContainsFileDropList() ) {
                e.Effects = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Dropped folders become path choices and start a recursive read through the read-button
        /// handler, which stops a running read instead if one is in progress. Dropped files must
        /// end in .log, a case-sensitive test. They are skipped if already listed and validated
        /// before being added, and rejected files are counted for the message below.
        /// </summary>
        private void listBoxLogs_Drop( object sender, DragEventArgs e ) {
            m_nonACPLogFileCount = 0;
            if ( e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList() ) {
                System.Collections.Specialized.StringCollection fileList = ((DataObject)e.Data).GetFileDropList();
                foreach ( string fileLoc in fileList ) {
                    if ( Directory.Exists( fileLoc ) ) {
                        comboBoxPath.Items.Add( fileLoc );
                        comboBoxPath.SelectedValue = fileLoc;
                        buttonReadLogs_Click( this, null );
                    } else {
                        if ( fileLoc.EndsWith( ".log" ) ) {
                            if ( !IsInList( listBoxLogs.Items, fileLoc ) ) {
                                if ( CheckLogIsACPLog( fileLoc ) ) {
                                    listBoxLogs.Items.Add( fileLoc );
                                    labelLogCount.Content = "Number of logs found: " + listBoxLogs.Items.Count.ToString();
                                } else
                                    m_nonACPLogFileCount++;
                            }
                        }
                    }
                }
                if ( m_nonACPLogFileCount > 0 )
                    MessageBox.Show( m_nonACPLogFileCount.ToString() + " files were not added because they are not valid ACP logs", "File(s) not added" );
            }
        }

        private void buttonHelp_Click( object sender, RoutedEventArgs e ) {
            Help dlg = new Help();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Passing only the file path to Process.Start hands it to the shell, which opens it with
        /// the program associated with its type.
        /// </summary>
        private void buttonViewNotepad_Click( object sender, RoutedEventArgs e ) {
            if ( listBoxLogs.Items.Count > 0 && listBoxLogs.SelectedIndex != -1 )
                System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( listBoxLogs.SelectedValue.ToString() ) );
        }

        /// <summary>
        /// The help link comes from settings. Building a Uri throws UriFormatException unless the
        /// setting holds an absolute URI.
        /// </summary>
        private void buttonHelpBrowser_Click( object sender, RoutedEventArgs e ) {
            Uri uri = new Uri( Properties.Settings.Default.HelpTextUrl );
            System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( uri.AbsoluteUri ) );
        }

        /// <summary>
        /// Double-clicking the raw log view opens the file selected in listBoxLogs, the same action
        /// as the view button.
        /// </summary>
        private void listBoxLog_MouseDoubleClick( object sender, System.Windows.Input.MouseButtonEventArgs e ) {
            buttonViewNotepad_Click( this, null );
        }

        private void listBoxLogs_MouseDoubleClick( object sender, System.Windows.Input.MouseButtonEventArgs e ) {
            buttonViewNotepad_Click( this, null );
        }

        /// <summary>
        /// Writes the report to a timestamped file in the Temp subfolder of the Windows folder and
        /// opens it with its associated program. Any failure, such as a missing folder or no write
        /// access, is ignored silently.
        /// </summary>
        private void listBoxReport_MouseDoubleClick( object sender, System.Windows.Input.MouseButtonEventArgs e ) {
            if ( listBoxReport.Items.Count == 0 )
                return;
            try {
                string now = DateTime.Now.ToLongTimeString();
                now = now.Replace( ":", "" );
                string file = Environment.GetFolderPath( Environment.SpecialFolder.Windows ) + "\\" +
                    "Temp\\\\" + "ACPLogReport" + now + ".txt";
                using ( StreamWriter writer = new StreamWriter( file ) ) {
                    foreach ( string line in listBoxReport.Items )
                        writer.WriteLine( line );
                }
                System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( file ) );
            } catch { }
        }

        /// <summary>
        /// On the first run the flag is cleared and saved before anything else, so the hints are
        /// not shown again even if the rest fails. Two canvases are laid over the main grid at
        /// fixed positions for DoAnimations, and the assembly version is appended to the title.
        /// </summary>
        private void Window_Loaded( object sender, RoutedEventArgs e ) {
            if ( Properties.Settings.Default.IsFirstRun ) {
                Properties.Settings.Default.IsFirstRun = false;
                Properties.Settings.Default.Save();
                m_canvasLogList = new Canvas();
                m_canvasLogList.Height = 143;
                m_canvasLogList.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                m_canvasLogList.Margin = new Thickness( -5, 133, 0, 0 );
                m_canvasLogList.Name = "canvasLogList";
                m_canvasLogList.VerticalAlignment = VerticalAlignment.Top;
                m_canvasLogList.Width = 561;

                m_canvasGenerateReport = new Canvas();
                m_canvasGenerateReport.Height = 245;
                m_canvasGenerateReport.HorizontalAlignment = HorizontalAlignment.Left;
                m_canvasGenerateReport.Margin = new Thickness( 628, 22, 0, 0 );
                m_canvasGenerateReport.Name = "canvasGenerateReport";
                m_canvasGenerateReport.VerticalAlignment = VerticalAlignment.Top;
                m_canvasGenerateReport.Width = 300;

                mainGrid.Children.Add( m_canvasLogList );
                mainGrid.Children.Add( m_canvasGenerateReport );

                StringBuilder sb = new StringBuilder();
                sb.Append( " - Version " + Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
                    Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString());
                sb.Append( "Build " + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString());
                this.Title += sb.ToString();

                DoAnimations();
            }
            // The automatic check runs on a pool thread, and CheckForUpdateComplete handles the
            // result on the UI thread.
            if ( Properties.Settings.Default.AlwaysCheckForUpdates ) {
                m_appVersionChecker = new AppVersionChecker();
                m_checkForUpdateOp = new CheckForUpdate( DoCheckForUpdate );
                m_checkForUpdateOp.BeginInvoke( new AsyncCallback( CheckForUpdateComplete ), null );
            }
        }

        /// <summary>
        /// m_plottingLogs blocks a second plot while one is being prepared. m_parsingLogs is set
        /// because DoParseLogs returns at once when it is false. The selected log, if any, feeds
        /// single-log graphs; all-log graphs ignore it.
        /// </summary>
        private void buttonPlot_Click( object sender, RoutedEventArgs e ) {
            if ( m_plottingLogs )
                return;

            string logPath = null;
            m_plottingLogs = true;

            if ( comboBoxGraphs.SelectedValue == null )
                return;

            if ( listBoxLogs.SelectedIndex != -1 )
                logPath = listBoxLogs.SelectedValue.ToString();

            KeyValuePair<GraphType, string> item = (KeyValuePair<GraphType, string>) comboBoxGraphs.SelectedItem;
            m_parsingLogs = true;
            m_graphType = item.Key;
            m_graphTitle = item.Value;
            PreparePlot( item.Key, item.Value, logPath );
        }

        /// <summary>
        /// A non-null checker means a check is already running, so the click is ignored. Forcing
        /// the report makes CheckForUpdateComplete show the dialog whatever the result.
        /// </summary>
        private void buttonUpdate_Click( object sender, RoutedEventArgs e ) {
            if ( m_appVersionChecker != null )
                return;
            m_forceUpdateReport = true;
            m_appVersionChecker = new AppVersionChecker();
            m_checkForUpdateOp = new CheckForUpdate( DoCheckForUpdate );
            m_checkForUpdateOp.BeginInvoke( new AsyncCallback( CheckForUpdateComplete ), null );
        }

        /// <summary>
        /// Removes both hint canvases and stops the timer so the tick acts once. It can only fire
        /// after DoAnimations, the one place the timer is enabled.
        /// </summary>
        private void m_timer_Tick( object sender, EventArgs e ) {
            m_canvasLogList.Children.Clear();
            m_canvasGenerateReport.Children.Clear();
            mainGrid.Children.Remove( m_canvasLogList );
            mainGrid.Children.Remove( m_canvasGenerateReport );
            m_timer.IsEnabled = false;
        }

        /// <summary>
        /// Reset the UI when reading the logs stops.
        /// </summary>
        private void ResetUI() {
            buttonReadLogs.Content = "Add All Logs In Path";
            m_ReadingLogs = false;
        }

        /// <summary>
        /// Restores the report button, re-enables plotting that GenerateReport disabled, and clears
        /// the parse flag.
        /// </summary>
        private void ResetParsingAllUI() {
            buttonReportAll.Content = "Generate Report On All Logs";
            buttonPlot.IsEnabled = true;
            m_parsingLogs = false;
        }

        /// <summary>
        /// Linear search with string.CompareTo, which is culture-aware and case-sensitive, so paths
        /// that differ only in letter case count as different entries. Every item must be a string,
        /// or the cast in the foreach throws.
        /// </summary>
        private bool IsInList( ItemCollection list, string searchItem ) {
            foreach( string item in list ) {
                if ( item.CompareTo( searchItem ) == 0 ) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Body of the background update check. It uses the checker the caller creates just before
        /// BeginInvoke.
        /// </summary>
        private void DoCheckForUpdate() {
            m_appVersionChecker.CheckForUpdate();
        }

        /// <summary>
        /// Called on a pool thread, so the result is handled through Dispatcher.Invoke. With no
        /// update and no forced report, RemoveInstaller runs instead of the dialog. Clearing the
        /// checker afterwards lets buttonUpdate_Click start another check.
        /// </summary>
        private void CheckForUpdateComplete( IAsyncResult result ) {
            this.Dispatcher.Invoke( DispatcherPriority.Normal, new Action( () => {
                if ( m_appVersionChecker.IsUpdateAvailable || m_forceUpdateReport) {
                    Update dlg = new Update( m_appVersionChecker );
                    dlg.ShowDialog();
                } else
                    m_appVersionChecker.RemoveInstaller();
                m_appVersionChecker = null;
                m_forceUpdateReport = false;
            } ) );
        }

        /// <summary>
        /// Draws one arrow polygon on each hint canvas, the second rotated 90 degrees, adds the
        /// hint text and blinks both arrows. The shapes are registered by name because the
        /// storyboard finds its targets through the window's name scope when Begin(this) is called.
        /// RegisterName throws on a repeated name, and this runs only on the first run.
        /// </summary>
        private void DoAnimations() {
            // Seven points outline a right-pointing arrow: a shaft from x 25 to 50 between y 65
            // and 85, and a head from y 50 to 100 with its tip at x 75, y 75.
            PointCollection points = new PointCollection();
            points.Add( new Point( 25, 65 ) );
            points.Add( new Point( 50, 65 ) );
            points.Add( new Point( 50, 50 ) );
            points.Add( new Point( 75, 75 ) );
            points.Add( new Point( 50, 100 ) );
            points.Add( new Point( 50, 85 ) );
            points.Add( new Point( 25, 85 ) );

            Polygon shape = new Polygon();
            shape.Name = "canvasLogList_Poly";
            this.RegisterName( shape.Name, shape );
            shape.Stroke = Brushes.Blue;
            shape.Fill = Brushes.Blue;
            shape.Points = points;
            this.m_canvasLogList.Children.Add( shape );

            Polygon shape2 = new Polygon();
            shape2.Name = "canvasLogList_Poly2";
            this.RegisterName( shape2.Name, shape2 );
            shape2.Stroke = Brushes.Blue;
            shape2.Fill = Brushes.Blue;
            // Both polygons share the same PointCollection and differ only in the rotate
            // transform, which turns the shape about the canvas origin.
            shape2.Points = points;
            shape2.RenderTransform = new RotateTransform( 90);
            this.m_canvasGenerateReport.Children.Add( shape2 );

            TextBlock txtBlk1 = new TextBlock();
            txtBlk1.Text = "Add ACP logs here, either by dragging";
            txtBlk1.Foreground = Brushes.Blue;
            txtBlk1.FontSize = 24;
            txtBlk1.TextWrapping = TextWrapping.Wrap;
            Canvas.SetLeft( txtBlk1, 110 );
            Canvas.SetTop( txtBlk1, 5 );
            this.m_canvasLogList.Children.Add( txtBlk1 );

            TextBlock txtBlk2 = new TextBlock();
            txtBlk2.Text = "folders or files from Windows Explorer,";
            txtBlk2.Foreground = Brushes.Blue;
            txtBlk2.FontSize = 24;
            Canvas.SetLeft( txtBlk2, 110 );
            Canvas.SetTop( txtBlk2, 40 );
            this.m_canvasLogList.Children.Add( txtBlk2 );

            TextBlock txtBlk3 = new TextBlock();
            txtBlk3.Text = "or by using the 'Add All Logs In Path' button";
            txtBlk3.Foreground = Brushes.Blue;
            txtBlk3.FontSize = 24;
            Canvas.SetLeft( txtBlk3, 110 );
            Canvas.SetTop( txtBlk3, 73 );
            this.m_canvasLogList.Children.Add( txtBlk3 );

            TextBlock txtBlk4 = new TextBlock();
            txtBlk4.Text = "Click the 'Generate Report'";
            txtBlk4.Foreground = Brushes.Blue;
            txtBlk4.FontSize = 24;
            Canvas.SetLeft( txtBlk4, 10 );
            Canvas.SetTop( txtBlk4, 10 );
            this.m_canvasGenerateReport.Children.Add( txtBlk4 );

            TextBlock txtBlk5 = new TextBlock();
            txtBlk5.Text = "On All Logs' button to see";
            txtBlk5.Foreground = Brushes.Blue;
            txtBlk5.FontSize = 24;
            Canvas.SetLeft( txtBlk5 , 10);
            Canvas.SetTop( txtBlk5, 45);
            this.m_canvasGenerateReport.Children.Add( txtBlk5 );

            TextBlock txtBlk6 = new TextBlock();
            txtBlk6.Text = "a summary of all observing";
            txtBlk6.Foreground = Brushes.Blue;
            txtBlk6.FontSize = 24;
            Canvas.SetLeft( txtBlk6, 10 );
            Canvas.SetTop( txtBlk6, 78 );
            this.m_canvasGenerateReport.Children.Add( txtBlk6 );

            TextBlock txtBlk7 = new TextBlock();
            txtBlk7.Text = "activities...";
            txtBlk7.Foreground = Brushes.Blue;
            txtBlk7.FontSize = 24;
            Canvas.SetLeft( txtBlk7, 10 );
            Canvas.SetTop( txtBlk7, 111 );
            this.m_canvasGenerateReport.Children.Add( txtBlk7 );

            // Each animation fades opacity from 0 to 1 over one second and back, repeating without
            // end. There are two because each one targets a different named shape.
            DoubleAnimation fadeArrow = new DoubleAnimation();
            fadeArrow.From = 0;
            fadeArrow.To = 1;
            fadeArrow.Duration = new Duration( TimeSpan.FromSeconds( 1 ) );
            fadeArrow.AutoReverse = true;
            fadeArrow.RepeatBehavior = RepeatBehavior.Forever;

            DoubleAnimation fadeArrow2 = new DoubleAnimation();
            fadeArrow2.From = 0;
            fadeArrow2.To = 1;
            fadeArrow2.Duration = new Duration( TimeSpan.FromSeconds( 1 ) );
            fadeArrow2.AutoReverse = true;
            fadeArrow2.RepeatBehavior = RepeatBehavior.Forever;

            m_storyboard = new Storyboard();
            m_storyboard.Children.Add( fadeArrow );
            m_storyboard.Children.Add( fadeArrow2 );
            Storyboard.SetTargetName( fadeArrow, shape.Name );
            Storyboard.SetTargetName( fadeArrow2, shape2.Name );
            Storyboard.SetTargetProperty( fadeArrow, new PropertyPath( UIElement.OpacityProperty ) );
            Storyboard.SetTargetProperty( fadeArrow2, new PropertyPath( UIElement.OpacityProperty ) );
            m_storyboard.Begin( this );
            // Enabling the timer leaves the hints up for seven seconds before the tick removes
            // them; the storyboard keeps running until then.
            m_timer.IsEnabled = true;
        }

        /// <summary>
        /// Toggle: while a parse is running, a call stops it and resets the UI instead of starting
        /// another. A null log means all listed logs; otherwise only that one is parsed.
        /// </summary>
        private void GenerateReport( string log ) {
            if ( m_parsingLogs ) {
                ResetParsingAllUI();
                return;
            }

            buttonReportAll.Content = "Stop";
            buttonPlot.IsEnabled = false;
            m_parsingLogs = true;
            m_parseLogsOp = new ParseLogs( DoParseLogs );
            m_parseLogsOp.BeginInvoke( log, false, new AsyncCallback( ParseLogsComplete ), null );
        }

        /// <summary>
        /// Worker for both reports and graphs, run on a pool thread. It rebuilds and sorts m_logs.
        /// For a report it then adds up totals and writes lines for each log and target, followed
        /// by a summary. It touches listBoxReport only through synchronous Dispatcher.Invoke calls.
        /// </summary>
        private void DoParseLogs( string path, bool forGraph ) {
            Log currentLog = null;
            // m_logs is replaced before the flag check, so even a run that returns at once leaves
            // an empty list behind for Plot.
            m_logs = new List<Log>();
            m_compareLogs = new LogComparer();
            m_compareLogsDesc = new LogComparerDesc();
            if ( !m_parsingLogs )
                return;

            if ( string.IsNullOrEmpty( path )) {
                // Controls can only be read on the UI thread, so the path list is copied to an
                // array there and the loop works on that snapshot. Logs added or removed in the
                // meantime do not affect this run.
                foreach ( string logPath in this.Dispatcher.Invoke( new Func<string[]>( () => listBoxLogs.Items.Cast<string>().ToArray() ) ) ) {
                    if ( !m_parsingLogs )
                        return;
                    try {
                        // Silent mode skips showing the raw text, so an all-logs run does not fill
                        // listBoxLog. Logs that fail to read, throw, or have IsACPLog false are
                        // skipped without notice.
                        currentLog = ReadLogAndParse( logPath, true );
                        if ( currentLog == null || !currentLog.IsACPLog )
                            continue;
                        m_logs.Add( currentLog );
                    } catch { }
                }
            } else {
                try {
                    // A single-log run shows that log's raw lines in listBoxLog while parsing.
                    currentLog = ReadLogAndParse( path, false );
                    if ( currentLog != null && currentLog.IsACPLog )
                        m_logs.Add( currentLog );
                } catch { }
            }

            // Sorting uses the ascending or descending comparer, depending on Sort_By_Date_Asc.
            // When Sort_By_Date is off, the logs stay in the order of listBoxLogs.
            if ( Properties.Settings.Default.Sort_By_Date ) {
                if ( Properties.Settings.Default.Sort_By_Date_Asc )
                    m_logs.Sort( m_compareLogs );
                else
                    m_logs.Sort( m_compareLogsDesc );
            }

            // Graphs need only m_logs, so graph mode stops before the report is built.
            if ( forGraph )
                return;

            // Sums and counts for the summary. Overall averages are averages of per-target
            // averages, with each target weighted equally: targets averaging 2.0 and 3.0 arcsecs
            // give 2.5 however many images each had. Durations are summed as TimeSpan ticks held
            // in a double.
            List<string> uniqueTargets = new List<string>();
            List<LogEvent> allLogEvents = new List<LogEvent>();
            bool ignoreCurrentLogTotals = false;
            double totalRunTime = 0;
            double totalWaitTime = 0;
            double totalImagingTime = 0;
            double totalOtherTime = 0;
            double averageAutoFocusTimeOverall = 0;
            double averageFWHMOverall = 0;
            double averagePointingErrorObjectOverall = 0;
            double averagePointingErrorCenterOverall = 0;
            double averageGuiderStartUpTimeOverall = 0;
            double averageGuiderSettleTimeOverall = 0;
            double averageFilterChangeTimeOverall = 0;
            double averageSlewTimeOverall = 0;
            double averagePlateSolveTimeOverall = 0;
            double otherTime = 0;
            double runTimeMinusWaits = 0;
            double percentage = 0;
            TimeSpan tsTmp;
            int totalExposures = 0;
            int totalGuiderFailureCount = 0;
            int averageFWHMOverallCount = 0;
            int averagePointingErrorObjectOverallCount = 0;
            int averagePointingErrorCenterOverallCount = 0;
            int averageAutoFocusTimeOverallCount = 0;
            int successfulAutoFocusOverallCount = 0;
            int unsuccessfulAutoFocusOverallCount = 0;
            int successfulPlateSolvesOverallCount = 0;
            int unsuccessfulPlateSolvesOverallCount = 0;
            int averageGuiderStartUpTimeOverallCount = 0;
            int averageGuiderSettleTimeOverallCount = 0;
            int averageFilterChangeTimeOverallCount = 0;
            int averageSlewTimeOverallCount = 0;
            int averagePlateSolveTimeOverallCount = 0;

            // The clear runs synchronously before any line is added, so the new report starts
            // empty.
            this.Dispatcher.Invoke( DispatcherPriority.Normal, new Action( () => {
                        listBoxReport.Items.Clear();
            } ) );
            // Cancellation is checked before each log, so stopping leaves a partial report with no
            // summary.
            foreach (Log lg in m_logs) { 
                if (!m_parsingLogs)
                    return;
                // Such logs add nothing to the totals or the report, but the summary's count of
                // logs parsed still includes them.
                if ( Properties.Settings.Default.Ignore_Logs_With_Zero_Targets && lg.Targets.Count == 0 )
                    continue;

                // Example: runtime 36000 s, wait 6000 s and imaging 18000 s give otherTime 12000
                // s, runTimeMinusWaits 30000 s and percentage round(100 × 18000 / 30000) = 60. The
                // division uses doubles, so a zero denominator yields infinity or NaN, not an
                // exception.
                otherTime = lg.TotalLogRunTime - ( lg.TotalWaitTime + lg.TotalImagingTime );
                runTimeMinusWaits = lg.TotalLogRunTime - lg.TotalWaitTime;
                percentage = Math.Round( 100 * ( lg.TotalImagingTime / runTimeMinusWaits ), 0 );
                // A log whose times do not add up is still reported, but its times stay out of the
                // overall totals. The lambda below reads this flag.
                if ( lg.TotalLogRunTime == 0 || lg.TotalLogRunTime < 0 ||
                    lg.TotalImagingTime < 0 || lg.TotalWaitTime < 0 || otherTime < 0 ||
                    percentage > 100 || lg.TotalLogRunTime < lg.TotalImagingTime )
                    ignoreCurrentLogTotals = true;
                else {
                    ignoreCurrentLogTotals = false;
                    totalImagingTime += lg.TotalImagingTime;
                    totalRunTime += lg.TotalLogRunTime;
                    totalWaitTime += lg.TotalWaitTime;
                    totalOtherTime += lg.TotalLogRunTime - ( lg.TotalWaitTime + lg.TotalImagingTime );
                }
                // Events are gathered for every log that reaches this point, consistent or not, to
                // feed the guider-failure list in the summary.
                HandleLogEvents( lg, allLogEvents );
                // Invoke blocks the worker until the UI thread runs this at idle priority, so the
                // captured lg, percentage and otherTime still hold the current log's values when
                // the lambda reads them.
                this.Dispatcher.Invoke( DispatcherPriority.ApplicationIdle, new Action ( () => {
                    if ( Properties.Settings.Default.Show_Log_Name )
                        listBoxReport.Items.Add( "Log: " + System.IO.Path.GetFileName( lg.Path ) );
                    if ( Properties.Settings.Default.Show_Start_Date )
                        listBoxReport.Items.Add( "Start date: " + lg.StartDate.ToString() );
                    if ( Properties.Settings.Default.Show_End_Date )
                        listBoxReport.Items.Add( "End date: " + lg.EndDate.ToString() );

                    if ( Properties.Settings.Default.Runtime_Breakdown ) {
                        listBoxReport.Items.Add( "Log runtime breakdown:" );
                        if ( ignoreCurrentLogTotals ) {
                            listBoxReport.Items.Add( "  Inconsistent results" );
                            listBoxReport.Items.Add( "  Runtime totals for this log will be discarded" );
                        } else {
                            // Durations show days, hours and minutes and drop the seconds: 12000 s
                            // prints as 0d 3h 20m.
                            tsTmp = TimeSpan.FromSeconds( lg.TotalLogRunTime );
                            listBoxReport.Items.Add( "  Runtime: " + tsTmp.Days.ToString() + "d " +
                                tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                            tsTmp = TimeSpan.FromSeconds( lg.TotalImagingTime );
                            listBoxReport.Items.Add( "  Imaging time: " + tsTmp.Days.ToString() + "d " +
                                tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                            tsTmp = TimeSpan.FromSeconds( lg.TotalWaitTime );
                            listBoxReport.Items.Add( "  Wait time: " + tsTmp.Days.ToString() + "d " +
                                tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                            tsTmp = TimeSpan.FromSeconds( otherTime );
                            listBoxReport.Items.Add( "  Observatory overhead: " + tsTmp.Days.ToString() + "d " +
                                tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                            listBoxReport.Items.Add( "  Imaging as % of runtime (ex waits): " + percentage.ToString() + "%" );
                        }
                    }
                    if ( Properties.Settings.Default.Show_Target_Details )
                        listBoxReport.Items.Add( "Targets: " + lg.NumberOfTargets.ToString() );

                } ) );
                // For each target: apply the completed-exposure filter, record its name, add any
                // positive averages to the overall sums, and add the success and failure counts
                // unconditionally.
                foreach ( Target t in lg.Targets ) {
                    if ( Properties.Settings.Default.Ignore_Targets_With_Zero_Completed_Exposures && t.NumberOfExposures == 0 )
                        continue;
                    // Names are matched exactly, so the same name in several logs counts once in
                    // the unique-target total.
                    if ( !uniqueTargets.Contains( t.Name ))
                        uniqueTargets.Add( t.Name );
                    // Only positive values count, so a target with no measurement (0) changes
                    // neither the sum nor the count.
                    if ( t.AvgFWHM > 0 ) {
                        averageFWHMOverall += t.AvgFWHM;
                        averageFWHMOverallCount++;
                    }
                    if ( t.AvgPointingErrorObjectSlew > 0 ) {
                        averagePointingErrorObjectOverall += t.AvgPointingErrorObjectSlew;
                        averagePointingErrorObjectOverallCount++;
                    }
                    if ( t.AvgPointingErrorCenterSlew > 0 ) {
                        averagePointingErrorCenterOverall += t.AvgPointingErrorCenterSlew;
                        averagePointingErrorCenterOverallCount++;
                    }
                    if ( t.AvgAutoFocusTime > 0 ) {
                        averageAutoFocusTimeOverall += t.AvgAutoFocusTime;
                        averageAutoFocusTimeOverallCount++;
                    }
                    // Durations are summed as ticks of 100 ns, so 30 s adds 300,000,000.
                    if ( t.AvgGuiderStartUpTime.Ticks > 0 ) {
                        averageGuiderStartUpTimeOverall += t.AvgGuiderStartUpTime.Ticks;
                        averageGuiderStartUpTimeOverallCount++;
                    }
                    if ( t.AvgGuiderSettleTime.Ticks > 0 ) {
                        averageGuiderSettleTimeOverall += t.AvgGuiderSettleTime.Ticks;
                        averageGuiderSettleTimeOverallCount++;
                    }
                    if ( t.AvgFilterChangeTime.Ticks > 0 ) {
                        averageFilterChangeTimeOverall += t.AvgFilterChangeTime.Ticks;
                        averageFilterChangeTimeOverallCount++;
                    }
                    if ( t.AvgSlewTime.Ticks > 0 ) {
                        averageSlewTimeOverall += t.AvgSlewTime.Ticks;
                        averageSlewTimeOverallCount ++;
                    }
                    if ( t.AvgPlateSolveTime.Ticks > 0 ) {
                        averagePlateSolveTimeOverall += t.AvgPlateSolveTime.Ticks;
                        averagePlateSolveTimeOverallCount ++;
                    }

                    // These counts are added for every target that passed the exposure filter,
                    // whether or not any of its averages were positive.
                    successfulAutoFocusOverallCount += t.SuccessfulAutoFocus;
                    unsuccessfulAutoFocusOverallCount += t.UnsuccessfulAutoFocus;
                    successfulPlateSolvesOverallCount += t.SuccessfulPlateSolves;
                    unsuccessfulPlateSolvesOverallCount += t.UnsuccessfulPlateSolves;
                    totalGuiderFailureCount += t.GuidingFailures;

                    // The outer check skips the UI call entirely when target details are off;
                    // inside it, each line depends on its own switch.
                    if ( Properties.Settings.Default.Show_Target_Details )
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => {
                        if ( Properties.Settings.Default.Show_Target_Details &&
                            Properties.Settings.Default.Show_Target_Name) {
                            listBoxReport.Items.Add("");
                            listBoxReport.Items.Add("  Target name: " + t.Name);
                        }
                        if ( Properties.Settings.Default.Show_Target_Details &&
                            Properties.Settings.Default.Average_FWHM ) {
                            // A value of 0 means no data and prints as N/A.
                            if (t.AvgFWHM > 0)
                                listBoxReport.Items.Add("  Average FWHM: " + t.AvgFWHM.ToString() + " arcsecs");
                            else
                                listBoxReport.Items.Add("  Average FWHM: N/A");
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Slew ||
                            Properties.Settings.Default.Average_Pointing_Error_Center ) {
                            listBoxReport.Items.Add("  Average Pointing Error: ");
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Slew ) {
                            if (t.AvgPointingErrorObjectSlew > 0)
                                listBoxReport.Items.Add("    Object slews: " + t.AvgPointingErrorObjectSlew.ToString() + " arcmins");
                            else
                                listBoxReport.Items.Add("    Object slews: N/A");
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Center ) {
                            if (t.AvgPointingErrorCenterSlew > 0)
                                listBoxReport.Items.Add("    Center slews: " + t.AvgPointingErrorCenterSlew.ToString() + " arcmins");
                            else
                                listBoxReport.Items.Add("    Center slews: N/A");
                        }
                        if ( Properties.Settings.Default.Average_Auto_Focus_Time ) {
                            if ( t.AvgAutoFocusTime > 0 )
                                listBoxReport.Items.Add("  Average auto-focus time: " + t.AvgAutoFocusTime.ToString() + " secs");
                            else
                                listBoxReport.Items.Add("  Average auto-focus time: N/A");
                        }
                        if ( Properties.Settings.Default.Average_Guider_StartUp_Time ) {
                            // Durations print as whole seconds, using Math.Round's default
                            // round-half-to-even rule: 37.5 s prints as 38 and 36.5 s as 36.
                            if ( t.AvgGuiderStartUpTime.Ticks > 0 )
                                listBoxReport.Items.Add("  Average guider start-up time: " + Math.Round(t.AvgGuiderStartUpTime.TotalSeconds, 0).ToString() + " secs");
                            else
                                listBoxReport.Items.Add("  Average guider start-up time: N/A");
                        }
                        if ( Properties.Settings.Default.Average_Guider_Settle_Time ) {
                            if ( t.AvgGuiderSettleTime.Ticks > 0 )
                                listBoxReport.Items.Add("  Average guider settle time: " + Math.Round(t.AvgGuiderSettleTime.TotalSeconds, 0).ToString() + " secs");
                            else
                                listBoxReport.Items.Add("  Average guider settle time: N/A");
                        }
                        if (Properties.Settings.Default.Average_Filter_Change_Time) {
                            if ( t.AvgFilterChangeTime.Ticks > 0)
                                listBoxReport.Items.Add("  Average filter change time: " + Math.Round(t.AvgFilterChangeTime.TotalSeconds, 0).ToString() + " secs");
                            else
                                listBoxReport.Items.Add("  Average filter change time: N/A");
                        }
                        if (Properties.Settings.Default.Average_Slew_Time_Targets ) {
                            if (t.AvgSlewTime.Ticks > 0 )
                                listBoxReport.Items.Add("  Average slew time (targets): " + Math.Round(t.AvgSlewTime.TotalSeconds, 0).ToString() + " secs");
                            else
                                listBoxReport.Items.Add("  Average slew time (targets): N/A");
                        }
                        if ( Properties.Settings.Default.Average_Plate_Solve_Time ) {
                            if ( t.AvgPlateSolveTime.Ticks > 0)
                                listBoxReport.Items.Add("  Average pointing exposure/plate solve time: " + Math.Round(t.AvgPlateSolveTime.TotalSeconds, 0).ToString() + " secs");
                            else
                                listBoxReport.Items.Add("  Average pointing exposure/plate solve time: N/A");
                        }
                        if ( Properties.Settings.Default.Script_Aborts )
                            listBoxReport.Items.Add("  Script aborts: " + t.ScriptAborts.ToString());
                        if ( Properties.Settings.Default.Script_Errors )
                            listBoxReport.Items.Add("  Script error: " + t.ScriptErrors.ToString());
                        if ( Properties.Settings.Default.Successful_AutoFocus )
                            listBoxReport.Items.Add("  Successful auto-focus runs: " + t.SuccessfulAutoFocus.ToString());
                        if ( Properties.Settings.Default.UnSuccessful_AutoFocus )
                            listBoxReport.Items.Add("  Unsuccessful auto-focus runs: " + t.UnsuccessfulAutoFocus.ToString());
                        if ( Properties.Settings.Default.Successful_Plate_Solves )
                            listBoxReport.Items.Add("  Successful plate solves: " + t.SuccessfulPlateSolves.ToString());
                        if ( Properties.Settings.Default.UnSuccessful_Plate_Solves )
                            listBoxReport.Items.Add("  Unsuccessful plate solves: " + t.UnsuccessfulPlateSolves.ToString());
                        if ( Properties.Settings.Default.Show_Completed_Exposure_Details )
                            listBoxReport.Items.Add("  Completed exposures: " + t.NumberOfExposures.ToString());
                        if ( Properties.Settings.Default.Show_Total_Guiding_Failures ) {
                            listBoxReport.Items.Add("  Guider failures: " + t.GuidingFailures.ToString());
                            // Lists the time of every GuiderFail event of this target below its
                            // count.
                            foreach ( LogEvent le in t.Events ) {
                                if ( le.EventType == LogEventType.GuiderFail )
                                    listBoxReport.Items.Add( "     Failed at " + le.StartDate.Value.ToLongTimeString() );
                            }
                        }
                        if ( Properties.Settings.Default.Show_Total_Imaging_Time_Per_Target ) {
                            // Whole TotalHours keeps times over a day from wrapping: 90061 s
                            // prints as 25h 1m 1s, whereas the runtime lines show days.
                            tsTmp = TimeSpan.FromSeconds( t.TotalImagingTime );
                            listBoxReport.Items.Add("  Total imaging time on target: " +  ((int)tsTmp.TotalHours).ToString() + "h " + tsTmp.Minutes.ToString() + "m " +
                                tsTmp.Seconds.ToString() + "s ");
                        }
                    } ) );
                    // Every summary adds to the image total even when details are hidden. Each
                    // detail line reads count x duration secs filter @ bin value.
                    if ( t.ExposureSummaryList != null && t.ExposureSummaryList.Count > 0 ) {
                        foreach ( ExposureSummary summary in t.ExposureSummaryList ) {
                            totalExposures += summary.Count;
                            if ( Properties.Settings.Default.Show_Target_Details &&
                                Properties.Settings.Default.Show_Completed_Exposure_Details ) {
                                this.Dispatcher.Invoke( DispatcherPriority.ApplicationIdle, new Action( () => {
                                    listBoxReport.Items.Add( "    " + summary.Count.ToString() + " x " +
                                        summary.Exposure.Duration.ToString() + " secs " +
                                        summary.Exposure.Filter + " @ bin " + summary.Exposure.Bin.ToString() );
                                } ) );
                            }
                        }
                    }
                }

                // A blank line, a dashed rule and another blank line close each log's section.
                this.Dispatcher.Invoke( DispatcherPriority.ApplicationIdle, new Action( () => {
                    listBoxReport.Items.Add( "" );
                    listBoxReport.Items.Add( "--------------------------------------------------------" );
                    listBoxReport.Items.Add( "" );
                } ) );
            }

            // Show_Report_Summary_At_Bottom chooses between appending the summary after all log
            // sections and inserting it above them.
            if ( Properties.Settings.Default.Show_Report_Summary ) {
                if ( Properties.Settings.Default.Show_Report_Summary_At_Bottom ) {
                    // Runs after every log has been processed, so it uses the final sums.
                    // m_logs.Count includes logs skipped for having no targets.
                    this.Dispatcher.Invoke( DispatcherPriority.ApplicationIdle, new Action( () => {
                        listBoxReport.Items.Add( "Report Summary" );
                        listBoxReport.Items.Add( "" );
                        if ( Properties.Settings.Default.Show_Total_Logs_Parsed )
                            listBoxReport.Items.Add( "Total number of ACP logs parsed: " + m_logs.Count.ToString() );
                        if ( Properties.Settings.Default.Show_Total_Targets )
                            listBoxReport.Items.Add( "Total number of unique targets: " + uniqueTargets.Count.ToString() );
                        if ( Properties.Settings.Default.Show_Total_Image_Count )
                            listBoxReport.Items.Add( "Total number of images taken: " + totalExposures.ToString() );
                        if ( Properties.Settings.Default.Runtime_Breakdown_Overall) {
                            // The same consistency test as for each log, applied to totals built
                            // only from consistent logs.
                            otherTime = totalRunTime - ( totalWaitTime + totalImagingTime );
                            runTimeMinusWaits = totalRunTime - totalWaitTime;
                            percentage = Math.Round( 100 * ( totalImagingTime / runTimeMinusWaits ), 0 );
                            listBoxReport.Items.Add( "Overall runtime breakdown:" );
                            if ( totalRunTime == 0 || totalRunTime < 0 ||
                                totalImagingTime < 0 || totalWaitTime < 0 || otherTime < 0 ||
                                percentage > 100 || totalRunTime < totalImagingTime)
                                listBoxReport.Items.Add( "  Inconsistent results" );
                            else {
                                tsTmp = TimeSpan.FromSeconds( totalRunTime);
                                listBoxReport.Items.Add( "  Runtime: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                tsTmp = TimeSpan.FromSeconds( totalImagingTime );
                                listBoxReport.Items.Add( "  Imaging time: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                tsTmp = TimeSpan.FromSeconds( totalWaitTime );
                                listBoxReport.Items.Add( "  Wait time: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                tsTmp = TimeSpan.FromSeconds( otherTime );
                                listBoxReport.Items.Add( "  Observatory overhead: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                listBoxReport.Items.Add( "  Imaging as % of runtime (ex waits): " + percentage.ToString() + "%" );
                            }
                        }
                        if ( Properties.Settings.Default.Average_FWHM_Overall) {
                            if ( averageFWHMOverall == 0 || averageFWHMOverallCount == 0 )
                                listBoxReport.Items.Add( "Average FWHM: N/A" );
                            else
                                listBoxReport.Items.Add( "Average FWHM: " + Math.Round( averageFWHMOverall / averageFWHMOverallCount, 2 ).ToString() + " arcsecs" );
                        }
                        if ( Properties.Settings.Default.Average_Plate_Solve_Time_Overall) {
                            if ( averagePlateSolveTimeOverall == 0 || averagePlateSolveTimeOverallCount == 0 )
                                listBoxReport.Items.Add("Average pointing exposure/plate solve time: N/A");
                            else {
                                // Average ticks are rounded to a whole tick, turned into a
                                // TimeSpan and printed in whole seconds. Example: averages of 30 s
                                // and 45 s sum to 750,000,000 ticks; halved, that is 375,000,000
                                // ticks, or 37.5 s, printed as 38 secs.
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averagePlateSolveTimeOverall / averagePlateSolveTimeOverallCount, 0 ));
                                    listBoxReport.Items.Add("Average pointing exposure/plate solve time: " + Math.Round( tsAvg.TotalSeconds, 0).ToString() + " secs");
                            }
                        }
                        if ( Properties.Settings.Default.Average_Slew_Time_Targets_Overall) {
                            if ( averageSlewTimeOverall == 0 || averageSlewTimeOverallCount == 0 )
                                listBoxReport.Items.Add("Average slew time (targets): N/A");
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageSlewTimeOverall / averageSlewTimeOverallCount, 0 ) );
                                listBoxReport.Items.Add("Average slew time (targets): " + Math.Round( tsAvg.TotalSeconds, 0).ToString() + " secs");
                            }
                        }
                        if ( Properties.Settings.Default.Average_Filter_Change_Time_Overall ) {
                            if (averageFilterChangeTimeOverall == 0 || averageFilterChangeTimeOverallCount == 0)
                                listBoxReport.Items.Add("Average filter change time: N/A");
                            else {
                                TimeSpan tsAvg = new TimeSpan((long)Math.Round(averageFilterChangeTimeOverall / averageFilterChangeTimeOverallCount, 0));
                                listBoxReport.Items.Add("Average filter change time: " + Math.Round(tsAvg.TotalSeconds, 0).ToString() + " secs");
                            }
                        }
                        if ( Properties.Settings.Default.Average_Guider_Settle_Time_Overall) {
                            if ( averageGuiderSettleTimeOverall == 0 || averageGuiderSettleTimeOverallCount == 0 )
                                listBoxReport.Items.Add("Average guider settle time: N/A");
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageGuiderSettleTimeOverall / averageGuiderSettleTimeOverallCount, 0 ));
                                    listBoxReport.Items.Add("Average guider settle time: " + Math.Round( tsAvg.TotalSeconds, 0).ToString() + " secs");
                            }
                        }
                        if ( Properties.Settings.Default.Average_Guider_StartUp_Time_Overall) {
                            if ( averageGuiderStartUpTimeOverall == 0 || averageGuiderStartUpTimeOverallCount == 0 )
                                listBoxReport.Items.Add("Average guider start-up time: N/A");
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageGuiderStartUpTimeOverall / averageGuiderStartUpTimeOverallCount, 0 ));
                                    listBoxReport.Items.Add("Average guider start-up time: " + Math.Round( tsAvg.TotalSeconds, 0).ToString() + " secs");
                            }
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Slew_Overall ) {
                            // The single | evaluates both comparisons; with plain bool operands it
                            // gives the same result as ||.
                            if ( averagePointingErrorObjectOverall == 0 | averagePointingErrorObjectOverallCount == 0)
                                listBoxReport.Items.Add("Average pointing error (object slew): N/A");
                            else
                                listBoxReport.Items.Add("Average pointing error (object slew): " + Math.Round( averagePointingErrorObjectOverall / averagePointingErrorObjectOverallCount, 2).ToString() + " arcmins");
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Center_Overall ) {
                            if ( averagePointingErrorCenterOverall == 0 | averagePointingErrorCenterOverallCount == 0)
                                listBoxReport.Items.Add("Average pointing error (center slew): N/A");
                            else
                                listBoxReport.Items.Add("Average pointing error (center slew): " + Math.Round( averagePointingErrorCenterOverall / averagePointingErrorCenterOverallCount, 2).ToString() + " arcmins");
                        }
                        if ( Properties.Settings.Default.Average_Auto_Focus_Time_Overall) {
                            if ( averageAutoFocusTimeOverall == 0 || averageAutoFocusTimeOverallCount == 0 )
                                listBoxReport.Items.Add("Average auto-focus time: N/A");
                            else
                                listBoxReport.Items.Add("Average auto-focus time: " + Math.Round( averageAutoFocusTimeOverall / averageAutoFocusTimeOverallCount, 0).ToString() + " secs");
                        }
                        if ( Properties.Settings.Default.Successful_AutoFocus_Overall ) {
                            listBoxReport.Items.Add( "Total successful auto-focus runs: " + successfulAutoFocusOverallCount.ToString() );
                        }
                        if ( Properties.Settings.Default.UnSuccessful_AutoFocus_Overall ) {
                            listBoxReport.Items.Add( "Total unsuccessful auto-focus runs: " + unsuccessfulAutoFocusOverallCount.ToString() );
                        }
                        if ( Properties.Settings.Default.Successful_Plate_Solves_Overall ) {
                            listBoxReport.Items.Add( "Total successful plate solves: " + successfulPlateSolvesOverallCount.ToString() );
                        }
                        if (Properties.Settings.Default.UnSuccessful_Plate_Solves_Overall) {
                            listBoxReport.Items.Add( "Total unsuccessful plate solves: " + unsuccessfulPlateSolvesOverallCount.ToString() );
                        }
                        if (Properties.Settings.Default.Show_Total_Guiding_Failures_Overall) {
                            listBoxReport.Items.Add( "  Total guider failures: " + totalGuiderFailureCount.ToString() );
                            // Each failure line names the event's log file and its trimmed target
                            // name, in the order the events were gathered.
                            foreach ( LogEvent le in allLogEvents) {
                                if ( le.EventType == LogEventType.GuiderFail )
                                    listBoxReport.Items.Add( "    " + System.IO.Path.GetFileName( le.Path ) + " (" + le.TargetName.Trim() + ") at " + le.StartDate.Value.ToLongTimeString() );
                            }
                        }
                    } ) );
                } else {
                    // Top placement inserts every line at index 0, so lines are added in reverse
                    // reading order. The three separator lines go in first and end up just below
                    // the summary, while Report Summary, inserted last, ends up first.
                    this.Dispatcher.Invoke( DispatcherPriority.ApplicationIdle, new Action( () => {
                        listBoxReport.Items.Insert( 0, "" );
                        listBoxReport.Items.Insert( 0, "--------------------------------------------------------" );
                        listBoxReport.Items.Insert( 0, "" );
                        if ( Properties.Settings.Default.Show_Total_Guiding_Failures_Overall ) {
                            // Inserting each failure at index 0 reverses their order, and the
                            // total inserted afterwards sits above them.
                            foreach ( LogEvent le in allLogEvents ) {
                                if ( le.EventType == LogEventType.GuiderFail)
                                    listBoxReport.Items.Insert( 0, "    " + System.IO.Path.GetFileName( le.Path ) + " (" + le.TargetName.Trim() + ") at " + le.StartDate.Value.ToLongTimeString() );
                            }
                            listBoxReport.Items.Insert( 0, "  Total guider failures: " + totalGuiderFailureCount.ToString() );
                        }
                        if ( Properties.Settings.Default.UnSuccessful_Plate_Solves_Overall ) {
                            listBoxReport.Items.Insert( 0, "Total unsuccessful plate solves: " + unsuccessfulPlateSolvesOverallCount.ToString() );
                        }
                        if ( Properties.Settings.Default.Successful_Plate_Solves_Overall ) {
                            listBoxReport.Items.Insert( 0, "Total successful plate solves: " + successfulPlateSolvesOverallCount.ToString() );
                        }
                        if ( Properties.Settings.Default.UnSuccessful_AutoFocus_Overall ) {
                            listBoxReport.Items.Insert( 0, "Total unsuccessful auto-focus runs: " + unsuccessfulAutoFocusOverallCount.ToString() );
                        }
                        if ( Properties.Settings.Default.Successful_AutoFocus_Overall ) {
                            listBoxReport.Items.Insert( 0, "Total successful auto-focus runs: " + successfulAutoFocusOverallCount.ToString() );
                        }
                        // This branch orders the averages differently from the bottom branch. Read
                        // top-down they appear as FWHM, object and center pointing, auto-focus,
                        // guider start-up, settle, filter change, slew and plate solve, followed
                        // by the auto-focus and plate-solve totals and the guider failures.
                        if ( Properties.Settings.Default.Average_Plate_Solve_Time_Overall ) {
                            if ( averagePlateSolveTimeOverall == 0 || averagePlateSolveTimeOverallCount == 0 )
                                listBoxReport.Items.Insert( 0, "Average pointing exposure/plate solve time: N/A" );
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averagePlateSolveTimeOverall / averagePlateSolveTimeOverallCount, 0 ) );
                                listBoxReport.Items.Insert( 0, "Average pointing exposure/plate solve time: " + Math.Round( tsAvg.TotalSeconds, 0 ).ToString() + " secs" );
                            }
                        }
                        if ( Properties.Settings.Default.Average_Slew_Time_Targets_Overall ) {
                            if ( averageSlewTimeOverall == 0 || averageSlewTimeOverallCount == 0 )
                                listBoxReport.Items.Insert(0, "Average slew time (targets): N/A" );
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageSlewTimeOverall / averageSlewTimeOverallCount, 0 ) );
                                listBoxReport.Items.Insert(0, "Average slew time (targets): " + Math.Round( tsAvg.TotalSeconds, 0 ).ToString() + " secs" );
                            }
                        }
                        if ( Properties.Settings.Default.Average_Filter_Change_Time_Overall ) {
                            if ( averageFilterChangeTimeOverall == 0 || averageFilterChangeTimeOverallCount == 0 )
                                listBoxReport.Items.Insert( 0, "Average filter change time: N/A" );
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageFilterChangeTimeOverall / averageFilterChangeTimeOverallCount, 0 ) );
                                listBoxReport.Items.Insert( 0, "Average filter change time: " + Math.Round( tsAvg.TotalSeconds, 0 ).ToString() + " secs" );
                            }
                        }
                        if ( Properties.Settings.Default.Average_Guider_Settle_Time_Overall ) {
                            if ( averageGuiderSettleTimeOverall == 0 || averageGuiderSettleTimeOverallCount == 0 )
                                listBoxReport.Items.Insert(0, "Average guider settle time: N/A" );
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageGuiderSettleTimeOverall / averageGuiderSettleTimeOverallCount, 0 ) );
                                listBoxReport.Items.Insert( 0, "Average guider settle time: " + Math.Round( tsAvg.TotalSeconds, 0 ).ToString() + " secs" );
                            }
                        }
                        if ( Properties.Settings.Default.Average_Guider_StartUp_Time_Overall ) {
                            if ( averageGuiderStartUpTimeOverall == 0 || averageGuiderStartUpTimeOverallCount == 0 )
                                listBoxReport.Items.Insert( 0, "Average guider start-up time: N/A" );
                            else {
                                TimeSpan tsAvg = new TimeSpan( (long)Math.Round( averageGuiderStartUpTimeOverall / averageGuiderStartUpTimeOverallCount, 0 ) );
                                listBoxReport.Items.Insert(0, "Average guider start-up time: " + Math.Round( tsAvg.TotalSeconds, 0 ).ToString() + " secs" );
                            }
                        }
                        if ( Properties.Settings.Default.Average_Auto_Focus_Time_Overall ) {
                            if ( averageAutoFocusTimeOverall == 0 || averageAutoFocusTimeOverallCount == 0 )
                                listBoxReport.Items.Insert(0, "Average auto-focus time: N/A" );
                            else
                                listBoxReport.Items.Insert( 0, "Average auto-focus time: " + Math.Round( averageAutoFocusTimeOverall / averageAutoFocusTimeOverallCount, 0 ).ToString() + " secs" );
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Center_Overall ) {
                            if ( averagePointingErrorCenterOverall == 0 | averagePointingErrorCenterOverallCount == 0 )
                                listBoxReport.Items.Insert( 0, "Average pointing error (center slew): N/A" );
                            else
                                listBoxReport.Items.Insert( 0, "Average pointing error (center slew): " + Math.Round( averagePointingErrorCenterOverall / averagePointingErrorCenterOverallCount, 2 ).ToString() + " arcmins" );
                        }
                        if ( Properties.Settings.Default.Average_Pointing_Error_Slew_Overall ) {
                            if ( averagePointingErrorObjectOverall == 0 | averagePointingErrorObjectOverallCount == 0 )
                                listBoxReport.Items.Insert(0, "Average pointing error (object slew): N/A" );
                            else
                                listBoxReport.Items.Insert(0, "Average pointing error (object slew): " + Math.Round( averagePointingErrorObjectOverall / averagePointingErrorObjectOverallCount, 2 ).ToString() + " arcmins" );
                        }
                        if ( Properties.Settings.Default.Average_FWHM_Overall ) {
                            if ( averageFWHMOverall == 0 | averageFWHMOverallCount == 0 )
                                listBoxReport.Items.Insert( 0, "Average FWHM: N/A" );
                            else
                                listBoxReport.Items.Insert( 0, "Average FWHM: " + Math.Round( averageFWHMOverall / averageFWHMOverallCount, 2 ).ToString() + " arcsecs" );
                        }
                        // The breakdown lines are inserted last to first, so they read Runtime,
                        // Imaging time, Wait time, Observatory overhead and the percentage, under
                        // the heading inserted after them.
                        if ( Properties.Settings.Default.Runtime_Breakdown_Overall) {
                            otherTime = totalRunTime - ( totalWaitTime + totalImagingTime );
                            runTimeMinusWaits = totalRunTime - totalWaitTime;
                            percentage = Math.Round( 100 * ( totalImagingTime / runTimeMinusWaits ), 0 );
                            if ( totalRunTime == 0 || totalRunTime < 0 ||
                                totalImagingTime < 0 || totalWaitTime < 0 || otherTime < 0 ||
                                percentage > 100 || totalRunTime < totalImagingTime)
                                listBoxReport.Items.Insert( 0, "  Inconsistent results" );
                            else {
                                listBoxReport.Items.Insert( 0, "  Imaging as % of runtime (ex waits): " + percentage.ToString() + "%" );
                                tsTmp = TimeSpan.FromSeconds( otherTime );
                                listBoxReport.Items.Insert( 0, "  Observatory overhead: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                tsTmp = TimeSpan.FromSeconds( totalWaitTime );
                                listBoxReport.Items.Insert( 0, "  Wait time: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                tsTmp = TimeSpan.FromSeconds( totalImagingTime );
                                listBoxReport.Items.Insert( 0, "  Imaging time: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                                tsTmp = TimeSpan.FromSeconds( totalRunTime);
                                listBoxReport.Items.Insert( 0, "  Runtime: " + tsTmp.Days.ToString() + "d " +
                                    tsTmp.Hours.ToString() + "h " + tsTmp.Minutes.ToString() + "m" );
                            }
                            listBoxReport.Items.Insert(0, "Overall runtime breakdown:" );
                        }
                        if ( Properties.Settings.Default.Show_Total_Image_Count )
                            listBoxReport.Items.Insert( 0, "Total number of images taken: " + totalExposures.ToString() );
                        if ( Properties.Settings.Default.Show_Total_Targets )
                            listBoxReport.Items.Insert( 0, "Total number of unique targets: " + uniqueTargets.Count.ToString() );
                        // Inserted last, these counts appear first, just after the Report Summary
                        // heading and the blank line.
                        if ( Properties.Settings.Default.Show_Total_Logs_Parsed )
                            listBoxReport.Items.Insert( 0, "Total number of ACP logs parsed: " + m_logs.Count.ToString() );
                        listBoxReport.Items.Insert( 0, "" );
                        listBoxReport.Items.Insert( 0, "Report Summary" );
                    } ) );
                }
            }
        }

        /// <summary>
        /// Reads and validates a file only to decide whether it may join the list. Any read or
        /// validation error counts as "not an ACP log". It runs on the UI thread only.
        /// </summary>
        private bool CheckLogIsACPLog( string path ) {
            try {
                m_logReader = new LogReader( path );
                if ( !m_logReader.ReadLogFile() )
                    return false;
                // Validation needs the full text, so each check costs a complete read of the file
                // before IsValidACPLog runs.
                Log lg = new Log( path, m_logReader.LogFileText );
                if ( lg.IsValidACPLog() )
                    return true;
            } catch { }
            return false;
        }

        /// <summary>
        /// Appends every event of lg to allEvents in the log's own order. A null or empty event
        /// list, or a null allEvents, leaves the list unchanged.
        /// </summary>
        private void HandleLogEvents( Log lg, List<LogEvent> allEvents ) {
            if ( lg.LogEvents != null && lg.LogEvents.Count > 0 && allEvents != null ) {
                foreach ( LogEvent le in lg.LogEvents ) {
                    allEvents.Add( le );
                }
            }
        }

        /// <summary>
        /// Returns null when the file cannot be read or when anything throws before the Log is
        /// built. Otherwise it returns the Log even if ParseLog fails, leaving callers to reject it
        /// through IsACPLog. An exception after the Log is built still returns the partly parsed
        /// Log.
        /// </summary>
        private Log ReadLogAndParse( string filename, bool bSilent ) {
            Log lg = null;
            try {
                LogReader logReader = new LogReader( filename );
                if ( !logReader.ReadLogFile() )
                    return null;

                // In non-silent mode the raw lines replace the contents of listBoxLog on the UI
                // thread before parsing starts.
                if (!bSilent) {
                    this.Dispatcher.Invoke( DispatcherPriority.ApplicationIdle, new Action( () => {
                        listBoxLog.Items.Clear();
                        foreach ( string item in logReader.LogFileText ) {
                            listBoxLog.Items.Add( item );
                        }
                    } ) );
                }

                lg = new Log( filename, logReader.LogFileText );
                if ( !lg.ParseLog() )
                    return lg;
            } catch { }
            return lg;
        }

        /// <summary>
        /// Runs on a pool thread and recurses depth-first: first every .log file of a folder, then
        /// each subfolder. Each file is checked and added on the UI thread at idle priority. Any
        /// exception, such as a folder that cannot be listed, silently ends the walk of that folder
        /// and its remaining subfolders, and the parent folder's loop carries on.
        /// </summary>
        private void AddLogsInPath( string path ) {
            if ( !m_ReadingLogs ) {
                return;
            }
            // The window title shows the folder being searched until ReadLogsComplete restores it.
            this.Dispatcher.Invoke( DispatcherPriority.Normal, new Action( () => {
                this.Title = path;
            } ) );

            try {
                DirectoryInfo dir = new DirectoryInfo( path );
                foreach (FileInfo fi in dir.GetFiles("*.log")) {
                    // The lambda captures fi, but Invoke waits for it to finish, so it always
                    // works on the current file.
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => {
                        if (!IsInList(listBoxLogs.Items, fi.FullName)) {
                            if (CheckLogIsACPLog(fi.FullName)) {
                                listBoxLogs.Items.Add(fi.FullName);
                                labelLogCount.Content = "Number of logs found: " + listBoxLogs.Items.Count.ToString();
                            } else
                                m_nonACPLogFileCount++;
                        }
                    }));
                    // Cancellation is checked after each file and before each subfolder, so a stop
                    // takes effect after at most one more file.
                    if (!m_ReadingLogs)
                        return;
                }
                foreach (DirectoryInfo diChild in dir.GetDirectories()) {
                    if (!m_ReadingLogs)
                        return;
                    AddLogsInPath(diChild.FullName);
                }
            } catch { }
        }

        /// <summary>
        /// Completion callback, called on a pool thread; the UI reset and the rejection message run
        /// through the dispatcher.
        /// </summary>
        private void ReadLogsComplete( IAsyncResult result ) {
            this.Dispatcher.Invoke( DispatcherPriority.Normal, new Action( () => {
                ResetUI();
                this.Title = "ACP Log Analyzer";
                if ( m_nonACPLogFileCount > 0 )
                    MessageBox.Show( m_nonACPLogFileCount.ToString() + " files were not added because they are not valid ACP logs", "File(s) not added" );
            } ) );
        }

        /// <summary>
        /// Marshals back to the UI thread to restore the report button, re-enable plotting and
        /// clear m_parsingLogs.
        /// </summary>
        private void ParseLogsComplete( IAsyncResult result ) {
            this.Dispatcher.Invoke( DispatcherPriority.Normal, new Action( () => {
                ResetParsingAllUI();
            } ) );
        }

        /// <summary>
        /// Starts DoParseLogs in graph mode on a pool thread, and PreparePlotsComplete then calls
        /// Plot. Header rows, and single-log graphs with no selected log, clear both busy flags and
        /// start nothing.
        /// </summary>
        private void PreparePlot( GraphType graphType, string title, string logPath ) {
            switch ( graphType ) {
                case GraphType.NoSelection:
                    m_plottingLogs = false;
                    m_parsingLogs = false;
                    break;
                case GraphType.FWHM:
                case GraphType.PointErrorObj:
                case GraphType.PointErrorCntr:
                case GraphType.GuiderStartUpTime:
                case GraphType.GuiderSettleTime:
                case GraphType.FilterChangeTime:
                case GraphType.PtExpSolveTime:
                case GraphType.SlewTimeTgts:
                    if (string.IsNullOrEmpty( logPath )) {
                        m_plottingLogs = false;
                        m_parsingLogs = false;
                        return;
                    }
                    m_parseLogsOp = new ParseLogs( DoParseLogs );
                    m_parseLogsOp.BeginInvoke( logPath, true, new AsyncCallback( PreparePlotsComplete ), null );
                        break;
                case GraphType.FWHMAvgAllLogs:
                case GraphType.PointErrorObjAllLogs:
                case GraphType.PointErrorCntrAllLogs:
                case GraphType.GuiderStartUpTimeAllLogs:
                case GraphType.GuiderSettleTimeLogAllLogs:
                case GraphType.FilterChangeTimeAllLogs:
                case GraphType.PtExpSolveTimeAllLogs:
                case GraphType.SlewTimeTgtsAllLogs:
                    m_parseLogsOp = new ParseLogs( DoParseLogs );
                    // A null path makes DoParseLogs parse every listed log silently.
                    m_parseLogsOp.BeginInvoke( null, true, new AsyncCallback( PreparePlotsComplete ), null );
                    break;
            }
        }

        /// <summary>
        /// Runs on the pool thread. m_parsingLogs is cleared there, and Plot then runs on the UI
        /// thread because it creates a window.
        /// </summary>
        private void PreparePlotsComplete( IAsyncResult result ) {
            m_parsingLogs = false;
            this.Dispatcher.Invoke( DispatcherPriority.Normal, new Action( () => {
                Plot();
            } ) );
        }

        /// <summary>
        /// Opens a Graph window over the main window, 250 wider and 150 shorter, titles its axes
        /// and fills m_grData for the chosen GraphType. Single-log graphs use m_logs[0], the one
        /// log parsed, while all-log graphs add points log by log in m_logs order. Any exception,
        /// including an empty m_logs, shows a data-error message instead of a graph.
        /// </summary>
        private void Plot() {
            m_grData = new List<KeyValuePair<string, Object>>();
            Graph graph = new Graph();
            graph.Top = this.Top;
            graph.Left = this.Left;
            graph.Width = this.Width + 250;
            graph.Height = this.Height - 150;
            graph.Title = m_graphTitle;
            graph.DataSource = m_grData;

            try {
                switch ( m_graphType ) {
                    case GraphType.FilterChangeTime:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Filter Change Time (secs)";
                        graph.lineSeries.Title = "Filter Change Time/Time";
                        // With showDate false and showAllEvents true, each event becomes one point
                        // labelled with its time of day.
                        PlotLog( graph, m_logs[0], LogEventType.FilterChange, false, true );
                        break;
                    case GraphType.FilterChangeTimeAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Filter Change Time (secs)";
                        graph.lineSeries.Title = "Avg Filter Change Time/Date";
                        // With showDate true and showAllEvents false, each log becomes one
                        // averaged point labelled with its start date.
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.FilterChange, true, false );
                        break;
                    case GraphType.FWHM:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "FWHM";
                        graph.lineSeries.Title = "FWHM/Time";
                        PlotLog( graph, m_logs[0], LogEventType.FWHM, false, true );
                        break;
                    case GraphType.FWHMAvgAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average FWHM";
                        graph.lineSeries.Title = "Avg FWHM/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.FWHM, true, false );
                        break;
                    case GraphType.GuiderSettleTime:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Guider Settle Time (secs)";
                        graph.lineSeries.Title = "Guider Settle Time/Time";
                        PlotLog( graph, m_logs[0], LogEventType.GuiderSettle, false, true );
                        break;
                    case GraphType.GuiderSettleTimeLogAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Guider Settle Time (secs)";
                        graph.lineSeries.Title = "Avg Guider Settle Time/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.GuiderSettle, true, false );
                        break;
                    case GraphType.GuiderStartUpTime:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Guider Start-Up Time (secs)";
                        graph.lineSeries.Title = "Guider Start-Up Time/Time";
                        PlotLog( graph, m_logs[0], LogEventType.GuiderStartUp, false, true );
                        break;
                    case GraphType.GuiderStartUpTimeAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Guider Start-Up Time (secs)";
                        graph.lineSeries.Title = "Avg Guider Start-Up Time/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.GuiderStartUp, true, false );
                        break;
                    case GraphType.PointErrorCntr:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Pointing Error (arcmins)";
                        graph.lineSeries.Title = "Pointing Error/Time";
                        PlotLog( graph, m_logs[0], LogEventType.PointingErrorCenterSlew, false, true );
                        break;
                    case GraphType.PointErrorCntrAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Pointing Error (center slew)(arcmins)";
                        graph.lineSeries.Title = "Avg Pointing Error/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.PointingErrorCenterSlew, true, false );
                        break;
                    case GraphType.PointErrorObj:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Pointing Error (object slew)(arcmins)";
                        graph.lineSeries.Title = "Pointing Error/Time";
                        PlotLog( graph, m_logs[ 0 ], LogEventType.PointingErrorObjectSlew, false, true );
                        break;
                    case GraphType.PointErrorObjAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Pointing Error (object slew)(arcmins)";
                        graph.lineSeries.Title = "Avg Pointing Error/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.PointingErrorObjectSlew, true, false );
                        break;
                    case GraphType.PtExpSolveTime:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Pointing Exp/Plate Solve Time (secs)";
                        graph.lineSeries.Title = "Pointing Exp/Plate Solve Time/Time";
                        PlotLog( graph, m_logs[ 0 ], LogEventType.PointingExpAndPlateSolve, false, true );
                        break;
                    case GraphType.PtExpSolveTimeAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Pointing Exp/Plate Solve Time (secs)";
                        graph.lineSeries.Title = "Avg Pnt Exp/Plate Solve Time/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.PointingExpAndPlateSolve, true, false );
                        break;
                    case GraphType.SlewTimeTgts:
                        graph.xAxis.Title = "Time";
                        graph.yAxis.Title = "Slew Time (targets)(secs)";
                        graph.lineSeries.Title = "Slew Time/Time";
                        PlotLog( graph, m_logs[0], LogEventType.Slew, false, true );
                        break;
                    case GraphType.SlewTimeTgtsAllLogs:
                        graph.xAxis.Title = "Date";
                        graph.yAxis.Title = "Average Slew Time (targets)(secs)";
                        graph.lineSeries.Title = "Average Slew Time/Date";
                        foreach ( Log lg in m_logs )
                            PlotLog( graph, lg, LogEventType.Slew, true, false );
                        break;
                }
            } catch {
                MessageBox.Show("Data error while plotting graph", "Graph Error");
                m_plottingLogs = false;
                return;
            }
            // The flag is cleared only after the window is shown, which lets the next plot start.
            graph.Show();
            m_plottingLogs = false;
        }

        /// <summary>
        /// Adds points for events of type let to m_grData and refreshes the graph after each point
        /// added. Events without a start date or data are skipped.
        /// </summary>
        private void PlotLog( Graph graph, Log log, LogEventType let, bool showDate, bool showAllEvents ) {
            if ( log == null || m_grData == null || graph == null ) return;

            if ( showAllEvents ) { // Plot all data points for all events found in the log
                foreach ( LogEvent le in log.LogEvents ) {
                    if ( le.EventType == let) {
                        if ( le.StartDate != null && le.Data != null ) {
                            if ( showDate )
                                m_grData.Add( new KeyValuePair<string, object>( le.StartDate.Value.ToShortDateString(), le.Data ));
                            else
                                m_grData.Add( new KeyValuePair<string, object>( le.StartDate.Value.ToLongTimeString(), le.Data ));
                            graph.RefreshData();
                        }
                    }
                }
            } else {  // Plot the average for the log
                double doubleTemp = 0;
                double count = 0;
                foreach ( LogEvent le in log.LogEvents ) {
                    if ( le.EventType == let ) {
                        if ( le.StartDate != null && le.Data != null ) {
                            count ++;
                            // The cast unboxes Data, so it must hold a boxed double. Any other
                            // type throws, and Plot reports that as a data error.
                            doubleTemp += (double)le.Data;
                        }
                    }
                }
                // Example: values 2.1, 2.4 and 2.7 give 7.2 / 3 = 2.4. A sum of zero or less, or
                // no matching events, adds no point for this log.
                if ( doubleTemp > 0 && count > 0 ) {
                    doubleTemp = doubleTemp / count;
                    doubleTemp = Math.Round( doubleTemp, 2 );
                } else
                    doubleTemp = 0;
                if ( doubleTemp > 0 ) {
                    if ( showDate )
                        m_grData.Add( new KeyValuePair<string, object>( log.StartDate.Value.ToShortDateString(), doubleTemp ));
                    else
                        m_grData.Add( new KeyValuePair<string, object>( log.StartDate.Value.ToLongTimeString(), doubleTemp ));
                    graph.RefreshData();
                }
            }
        }
    } //MainWindow
}
