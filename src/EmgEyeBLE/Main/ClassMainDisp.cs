/*
 * Updates the main window's controls from the device record, which is passed by ref on each call.
 * UpdateLinkDisp runs a half that acts only in link state ON and a half that acts in every other
 * state, so exactly one of them acts. Several other methods blank or hide their controls when the
 * device is not linked. Some methods also write back into the record: the cached gauge colour, the
 * configuration taken from the combos, and the Conf.Write and Offset.On flags. The caller must
 * therefore pass the record it keeps. Settings are saved through ClassMainFile, and SaveEmgData on
 * ClassLinkFile is called while stopped or unlinked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using EmgEyeBLE.BLE;

namespace EmgEyeBLE.Main
{
    class ClassMainDisp
    {
        /// <summary>
        /// Only acts in link state ON; every other state is left to UpdateUnlinkDisp, so the two
        /// together cover each state once.
        /// </summary>
        private void UpdateLinkComp(ref CheckBox CheckLink, ref ComboBox Combo, ref CheckBox CheckAction, ref CheckBox CheckSave,
                                    ref Panel PanelMain, ref ToolStripMenuItem Menu,
                                    ref Panel PanelLink, ref Panel PanelUnlink, ref ClassLinkSturct.DevInfo stDev)
        {
            if(stDev.State.Link != LinkDef.SYSTEM_LINK_ON)
            {
                return;
            }

            CheckLink.Checked = true;
            CheckLink.Text = "切断(&O)";
            Combo.Enabled = false;
            CheckAction.Enabled = true;
            CheckSave.Enabled = true;

            // The link button and menu stay usable only while the action box is unchecked and
            // PanelMain is showing. UpdateStartState mirrors State.Start into that box.
            if((false == CheckAction.Checked) && (true == PanelMain.Visible))
            {
                CheckLink.Enabled = true;
                Menu.Enabled = true;
            }
            else
            {
                CheckLink.Enabled = false;
                Menu.Enabled = false;
            }
            
            // Once linked, both the connecting panel and the disconnecting panel are hidden.
            PanelLink.Visible = false;
            PanelUnlink.Visible = false;

        }

        /// <summary>
        /// Handles every link state except ON. States ST and EXE show the connecting panel, QUIT the
        /// disconnecting panel, and any other value unlocks connect and device choice.
        /// </summary>
        private void UpdateUnlinkDisp(ref CheckBox CheckLink, ref ComboBox Combo, ref CheckBox CheckAction, ref CheckBox CheckSave,
                                      ref ToolStripMenuItem Menu, ref Panel PanelLink, ref Panel PanelUnlink,
                                      ref ClassLinkSturct.DevInfo stDev)
        {
            if(LinkDef.SYSTEM_LINK_ON == stDev.State.Link)
            {
                return;
            }

            if((LinkDef.SYSTEM_LINK_ST == stDev.State.Link) || (LinkDef.SYSTEM_LINK_EXE == stDev.State.Link))
            {
                CheckLink.Enabled = false;
                Combo.Enabled = false;
                PanelLink.Visible = true;
            }
            else if(LinkDef.SYSTEM_LINK_QUIT == stDev.State.Link)
            {
                CheckLink.Enabled = false;
                Combo.Enabled = false;
                PanelUnlink.Visible = true;
            }
            else
            {
                CheckLink.Enabled = true;
                Combo.Enabled = true;
                PanelLink.Visible = false;
                PanelUnlink.Visible = false;
            }

            // In any state other than ON, the button reads as connect and the start, save and menu
            // controls are locked.
            CheckLink.Text = "接続(&O)";
            CheckAction.Enabled = false;
            CheckSave.Enabled = false;
            Menu.Enabled = false;
        }

        public void UpdateLinkDisp(ref CheckBox CheckLink, ref ComboBox Combo, ref CheckBox CheckAction, ref CheckBox CheckSave,
                                   ref Panel PanelMain, ref ToolStripMenuItem Menu, ref Panel PanelLink, ref Panel PanelUnlink,
                                   ref ClassLinkSturct.DevInfo stDev)
        {
            UpdateLinkComp     (ref CheckLink, ref Combo, ref CheckAction, ref CheckSave, ref PanelMain, ref Menu, ref PanelLink, ref PanelUnlink, ref stDev);
            UpdateUnlinkDisp   (ref CheckLink, ref Combo, ref CheckAction, ref CheckSave, ref Menu, ref PanelLink, ref PanelUnlink, ref stDev);
        }

        private void UpdateAhState(ref ProgressBar Progress, ref ClassLinkSturct.DevInfo stDev)
        {
            // The gauge colour follows three bands: above 40 gives state 1, 21 to 40 gives state
            // 3, and 0 to 20 gives state 2, so a value of 30 selects state 3. Ah.Color caches the
            // last state sent, so SetState runs only when the band changes. A negative value keeps
            // the current colour.
            if(40 < stDev.State.Ah.Value)
            {
                if(1 != stDev.State.Ah.Color)
                {
                    stDev.State.Ah.Color = 1;
                    ModifyProgressBarColor.SetState(Progress, 1);
                }
            }
            else if(20 < stDev.State.Ah.Value)
            {
                if(3 != stDev.State.Ah.Color)
                {
                    stDev.State.Ah.Color = 3;
                    ModifyProgressBarColor.SetState(Progress, 3);
                }
            }
            else if(0 <= stDev.State.Ah.Value)
            {
                if(2 != stDev.State.Ah.Color)
                {
                    stDev.State.Ah.Color = 2;
                    ModifyProgressBarColor.SetState(Progress, 2);
                }
            }
            // The bar value is written on every call, whatever the band.
            Progress.Value = stDev.State.Ah.Value;
        }

        private void UpdateStartState(ref CheckBox CheckAction, ref CheckBox CheckSave, ref ClassLinkSturct.DevInfo stDev)
        {
            ClassLinkFile classLinkFile = new ClassLinkFile();

            if(stDev.State.Start == true)
            {
                CheckAction.Text = "停止(&A)";
            }
            else
            {
                CheckAction.Text = "開始(&A)";
                // While stopped, SaveEmgData is called on each refresh, not only at the moment a
                // run ends.
                classLinkFile.SaveEmgData(ref stDev);
            }

            CheckAction.Checked = stDev.State.Start;
            // Saving can be toggled only while a run is active.
            CheckSave.Enabled = stDev.State.Start;
        }

        private void UpdateSaveState(ref CheckBox Check, ref ClassLinkSturct.DevInfo stDev)
        {
            if(stDev.State.Save == true)
            {
                Check.Text = "保存中(&S)";
            }
            else
            {
                Check.Text = "保存(&S)";
            }
            Check.Checked = stDev.State.Save;

        }

        public void UpdateDevState(ref Panel Panel, ref Label Label, ref ProgressBar Progress, ref CheckBox CheckAction, ref CheckBox CheckSave,
                                   ref ClassLinkSturct.DevInfo stDev)
        {
            ClassLinkFile classLinkFile = new ClassLinkFile();

            if(stDev.State.Link == LinkDef.SYSTEM_LINK_ON)
            {
                Panel.BackColor = System.Drawing.Color.Blue;
                
                // Minor is padded to two digits, so Major 1 and Minor 5 show as "Ver 1.05".
                Label.Text = "Ver " + stDev.State.Ver.Major.ToString() + "." + stDev.State.Ver.Minor.ToString("00");

                UpdateAhState(ref Progress, ref stDev);
            }
            else
            {
                Panel.BackColor = Color.Red;
                
                Label.Text = "Ver -.--";

                // The gauge is reset to state 1 directly, and the cached Ah.Color with it, so
                // after relinking the colour is set again.
                stDev.State.Ah.Color = 1;
                ModifyProgressBarColor.SetState(Progress, 1);
                Progress.Value = 0;

                // SaveEmgData is also called on every refresh while unlinked.
                classLinkFile.SaveEmgData(ref stDev);
            }

            // Start state is applied before save state, and both run whether or not the device is
            // linked.
            UpdateStartState(ref CheckAction, ref CheckSave, ref stDev);
            UpdateSaveState(ref CheckSave, ref stDev);
        }

        public void UpdateFolderPath(ref TextBox Text)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.Description      = "フォルダを指定してください";
            dlg.RootFolder       = Environment.SpecialFolder.Desktop;
            // The dialog opens at the folder already typed in the box, and the box changes only
            // when the user presses OK.
            dlg.SelectedPath     = Text.Text;
            dlg.ShowNewFolderButton = true;

            if(dlg.ShowDialog() == DialogResult.OK)
            {
                Text.Text = dlg.SelectedPath;
            }

            dlg.Dispose();
        }

        public void GetDispConf(ref TextBox Text, ref ComboBox ComboGain, ref ComboBox ComboFreq, ref ComboBox ComboMode, ref ComboBox ComboFrameRate,
                                ref ClassLinkSturct.DevInfo stDev)
        {
            stDev.State.Conf.Path       = Text.Text;

            // Gain and Freq are stored 1-based, so combo index 0 becomes value 1. Each combo needs
            // a selection before this runs, because SelectedItem is dereferenced.
            stDev.State.Conf.Gain.Value = ComboGain.SelectedIndex + 1;
            stDev.State.Conf.Gain.Text  = ComboGain.SelectedItem.ToString();

            stDev.State.Conf.Freq.Value = ComboFreq.SelectedIndex + 1;
            stDev.State.Conf.Freq.Text  = ComboFreq.SelectedItem.ToString();
            
            // Mode index 0 maps to 0 and any other index k maps to k+7, so index 1 becomes 8.
            // ReadParamConf reverses this mapping.
            if(ComboMode.SelectedIndex == 0)
            {
                stDev.State.Conf.Mode.Value = ComboMode.SelectedIndex;
            }
            else
            {
                stDev.State.Conf.Mode.Value = ComboMode.SelectedIndex + 7;
            }
            stDev.State.Conf.Mode.Text  = ComboMode.SelectedItem.ToString();

            // Rate keeps the raw combo index.
            stDev.State.Conf.Rate          = ComboFrameRate.SelectedIndex;
        }

        public void ChangeConfScreen(ref Panel PanelMain, ref Panel PanelConf, ref ClassLinkSturct.DevInfo stDev)
        {
            ClassMainFile classMainFile = new ClassMainFile();

            // Saving happens only when a write was requested and the device is linked. Otherwise
            // the panels stay as they are and Write stays set for a later call.
            if((stDev.State.Conf.Write == true) && (LinkDef.SYSTEM_LINK_ON == stDev.State.Link))
            {

                classMainFile.SaveParamConf(ref stDev);

                PanelMain.Visible = true;
                PanelConf.Visible = false;

                // Clearing Write makes the save and the panel switch happen once per request.
                stDev.State.Conf.Write = false;
            }
        }

        public void UpdateScaleDisp(ref Label LabelUnitX01, ref Label LabelUnitX02, ref Label LabelUnitX03,
                                    ref Label LabelUnitX04, ref Label LabelUnitX05, ref ClassLinkSturct.DevInfo stDev)
        {
            // When unlinked, every scale label shows "**".
            if(LinkDef.SYSTEM_LINK_ON != stDev.State.Link)
            {
                LabelUnitX01.Text = "**";
                LabelUnitX02.Text = "**";
                LabelUnitX03.Text = "**";
                LabelUnitX04.Text = "**";
                LabelUnitX05.Text = "**";
                return;
            }

            // Freq 1 labels the scale 2 to 10, and Freq 2 labels it 5 to 25. Any other value
            // leaves the labels as they were.
            switch(stDev.State.Conf.Freq.Value)
            {
                case 1:
                    LabelUnitX01.Text = " 2";
                    LabelUnitX02.Text = " 4";
                    LabelUnitX03.Text = "6";
                    LabelUnitX04.Text = "8  ";
                    LabelUnitX05.Text = "10";
                    break;

                case 2:
                    LabelUnitX01.Text = "5 ";
                    LabelUnitX02.Text = "10";
                    LabelUnitX03.Text = "15";
                    LabelUnitX04.Text = "20 ";
                    LabelUnitX05.Text = "25";
                    break;
            }
        }

        public void UpdatePanelDispState(ref Panel PanelStart, ref Panel PanelStop, ref Panel PanelRead,
                                         ref Panel PanelSave,  ref Panel PanelOffset, ref ClassLinkSturct.DevInfo stDev)
        {
            // When unlinked, every status panel is hidden regardless of the pending command.
            if(LinkDef.SYSTEM_LINK_ON != stDev.State.Link)
            {
                PanelStart.Visible = false;
                PanelStop.Visible = false;
                PanelRead.Visible = false;
                PanelSave.Visible = false;
                PanelOffset.Visible = false;
                return;
            }

            // The gain, frequency and mode commands all share the save panel.
            switch(stDev.Send.Cmd)
            {
                case (byte)LinkEnum.Cmd.Start:
                    PanelStart.Visible  = true;
                    // BringToFront keeps the panel being shown above any others it overlaps.
                    PanelStart.BringToFront();

                    PanelStop.Visible   = false;
                    PanelRead.Visible   = false;
                    PanelSave.Visible   = false;
                    PanelOffset.Visible = false;
                    break;

                case (byte)LinkEnum.Cmd.Stop:
                    PanelStart.Visible  = false;

                    PanelStop.Visible   = true;
                    PanelStop.BringToFront();

                    PanelRead.Visible   = false;
                    PanelSave.Visible   = false;
                    PanelOffset.Visible = false;
                    break;

                case (byte)LinkEnum.Cmd.Gain:
                    PanelStart.Visible  = false;
                    PanelStop.Visible   = false;
                    PanelRead.Visible   = false;

                    PanelSave.Visible   = true;
                    PanelSave.BringToFront();
                    PanelOffset.Visible = false;
                    break;

                case (byte)LinkEnum.Cmd.Freq:
                    PanelStart.Visible = false;
                    PanelStop.Visible  = false;
                    PanelRead.Visible  = false;

                    PanelSave.Visible = true;
                    PanelSave.BringToFront();
                    PanelOffset.Visible = false;
                    break;

                case (byte)LinkEnum.Cmd.CalcMode:
                    PanelStart.Visible = false;
                    PanelStop.Visible  = false;
                    PanelRead.Visible  = false;

                    PanelSave.Visible = true;
                    PanelSave.BringToFront();
                    PanelOffset.Visible = false;
                    break;

                case (byte)LinkEnum.Cmd.ReadConf:
                    PanelStart.Visible = false;
                    PanelStop.Visible  = false;

                    PanelRead.Visible = true;
                    PanelRead.BringToFront();

                    PanelSave.Visible = false;
                    PanelOffset.Visible = false;
                    break;

                default:
                    PanelStart.Visible = false;
                    PanelStop.Visible  = false;
                    PanelRead.Visible  = false;
                    PanelSave.Visible  = false;

                    // When no listed command is pending, the offset panel shows only while an
                    // offset run is active.
                    if(true == stDev.State.Offset.On)
                    {
                        PanelOffset.Visible = true;
                        PanelOffset.BringToFront();
                    }
                    else
                    {
                        PanelOffset.Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// The relink panel shows once either the act or the standby relink sequence passes the
        /// CheckSeq step.
        /// </summary>
        public void UpdateRelinkPanelDisp(ref Panel Panel, ref ClassLinkSturct.DevInfo stDev)
        {
            // Steps are compared as byte values, so any step ordered after CheckSeq counts. The
            // act sequence is checked first, but both branches show the panel the same way.
            if(stDev.State.Relink.Act.Step > (byte)LinkEnum.Step.CheckSeq)
            {
                Panel.Visible = true;
                Panel.BringToFront();
            }
            else if(stDev.State.Relink.Standby.Step > (byte)LinkEnum.Step.CheckSeq)
            {
                Panel.Visible = true;
                Panel.BringToFront();
            }
            else
            {
                Panel.Visible = false;
            }
        }

        public void UpdatePanelDispPos(ref Panel Panel, int iWidth, int iHeight)
        {
            // For example, in an 800 by 600 area a 200 by 100 panel gets Left 300 and Top 200.
            Panel.Left = iWidth / 2 - Panel.Width / 2;
            // The panel's bottom edge sits at the vertical centre; it is centred horizontally.
            Panel.Top = iHeight / 2 - Panel.Height;
        }

        public void UpdateOffsetProgress(ref ProgressBar Progress, ref ClassLinkSturct.DevInfo stDev)
        {
            if(true == stDev.State.Offset.On)
            {
                // Elapsed time is counted in whole seconds from its minutes and seconds parts, so
                // 1 minute 30 seconds gives 90.
                TimeSpan iSpan = DateTime.Now - stDev.State.Offset.Start;

                // The offset counts as failed once the elapsed seconds exceed the bar's Maximum or
                // the bar is hidden; with Maximum 60, 90 seconds fails.
                if((Progress.Maximum < (iSpan.Minutes * 60 + iSpan.Seconds)) || (false == Progress.Visible))
                {
                    // On is cleared before the modal box, so later calls treat the offset as ended
                    // and do not raise the box again.
                    stDev.State.Offset.On = false;
                    MessageBox.Show("オフセット調整に失敗しました", "オフセットエラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    Progress.Value = (iSpan.Minutes * 60 + iSpan.Seconds);
                }
            }
            else
            {
                // When no offset is running, the bar rests at 0.
                Progress.Value = 0;
            }
         }
    }
}
