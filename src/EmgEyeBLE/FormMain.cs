using System;
using System.Collections.Generic;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;
using System.Windows.Forms;
using EmgEyeBLE.BLE;
using EmgEyeBLE.Main;
using EmgEyeBLE.Graph;

namespace EmgEyeBLE
{
  public partial class FormMain : Form
  {
    //---< 構造体 >-------------------------------------------------------------

    private static ClassLinkSturct.Gatt stGatt;                  //GATT
    /// <summary>
    /// Static, so that the static CharValueChanged callback can reach the same device state that
    /// the form instance uses.
    /// </summary>
    private static ClassLinkSturct.DevInfo stDev;                //デバイス情報


    // '********************************************************
    //   関数名  ：
    //             FormMain
    //
    //             Initialize
    //
    //             InitializeComponent
    //
    //
    //   機能    ：フォーム関係の初期化を行う
    //
    //   引数    ：なし
    //   戻り値  ：なし
    // '********************************************************
    public FormMain()
    {
      //・フォーム初期化
      InitializeComponent();
      // Buffer sizes are fixed here, once. CharValueChanged measures overflow against
      // Raw.Data.LongLength, so this array must exist before notifications arrive.
      stDev.Recv.Raw.Data = new byte[LinkDef.RAW_MAX];
      stDev.Recv.Raw.Len = 0;
      stDev.Recv.Graph.Data = new int[LinkDef.GRAPH_MAX];
      stDev.Recv.Save.Data = new int[LinkDef.SAVE_MAX];

      //・BLE
      stGatt.Adv.ArgsList = new List<BluetoothLEAdvertisementReceivedEventArgs>();
      stGatt.Adv.Watcher = new BluetoothLEAdvertisementWatcher();
      // -1 means no device is selected until the combo box reports a selection.
      stGatt.Adv.SelectPos = (-1);
      stGatt.Adv.Watcher.Received += OnAdvertisementReceived;
    }

    // '********************************************************
    //   関数名  ：
    //             FormMain_Shown
    //
    //   機能    ：起動時の処理を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void FormMain_Shown(object sender, EventArgs e)
    {
      //---< バイナリの読み込み >---

      var CmdMainDisp = new EmgEyeBLE.Main.ClassMainDisp();
      var CmdFile = new EmgEyeBLE.Main.ClassMainFile();


      // The configuration must be loaded before the timer interval is derived from Conf.Rate.
      CmdFile.CheckConfExist(ref stDev, ref ComboGain);
      // The graph refresh period is 100 ms plus 100 ms per Rate step. For example, Rate 0 gives
      // 100 ms and Rate 9 gives 1000 ms. The same formula is repeated after settings change, and
      // the two must stay in step.
      TimerGraph.Interval = 100 + (stDev.State.Conf.Rate * 100);

      //---< フォーム初期化 >---

      //・始動待機表示
      CmdMainDisp.UpdatePanelDispPos(ref PanelStart, Width, Height);
      // Every status panel is placed again on resize. Any panel added here must also be added to
      // FormMain_Resize.
      CmdMainDisp.UpdatePanelDispPos(ref PanelStop, Width, Height);

      //・その他表示
      CmdMainDisp.UpdatePanelDispPos(ref PanelReadConf, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelSaveConf, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelOffset, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelLink, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelUnlink, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelRelink, Width, Height);

      //---< 変数初期化 >---

      stDev.Recv.Save.Pos = 0;


      //---< BLEスキャン開始 >---

      try
      {
        // Start can throw, for example when no Bluetooth adapter is available. The error is shown,
        // and the form stays open without scanning.
        stGatt.Adv.Watcher.Start();
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    // '********************************************************
    //   関数名  ：
    //             FormMain_FormClosing
    //
    //   機能    ：終了時の処理を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      //・BLE終了処理

      var CmdLinkAction = new ClassLinkAction();
      // The link is stopped before scanning stops. The watcher is not restarted here.
      CmdLinkAction.StopLinkState(ref CheckLink, ref stGatt);
      stGatt.Adv.Watcher.Stop();
    }

    // '********************************************************
    //   関数名  ：
    //             FormMain_Resize
    //
    //   機能    ：フォームリサイズ時にパネル表示を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void FormMain_Resize(object sender, EventArgs e)
    {
      //---< 表示初期化 >---
      var CmdMainDisp = new ClassMainDisp();

      CmdMainDisp.UpdatePanelDispPos(ref PanelStart, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelStop, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelReadConf, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelSaveConf, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelOffset, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelLink, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelUnlink, Width, Height);
      CmdMainDisp.UpdatePanelDispPos(ref PanelRelink, Width, Height);
    }

    //---< メインＣＨ >-----------------------------------------------------

    // '********************************************************
    //   関数名  ：
    //             CheckLink_Click
    //
    //   機能    ：接続、または切断を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void CheckLink_Click(object sender, EventArgs e)
    {
      //・処理中は、処理しない

      if ((stDev.State.Link == LinkDef.SYSTEM_LINK_ST) || (stDev.State.Link == LinkDef.SYSTEM_LINK_QUIT))
      {
        return;
      }
      BgWorkerLink.RunWorkerAsync();
    }

    // '********************************************************
    //   関数名  ：
    //             ComboDevList_SelectedIndexChanged
    //
    //   機能    ：コンボボックスが選択された際の処理
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void ComboDevList_SelectedIndexChanged(object sender, EventArgs e)
    {
      //・選択位置を保持
      stGatt.Adv.SelectPos = ComboDevList.SelectedIndex;
    }

    // '********************************************************
    //   関数名  ：
    //             CheckAction_Click
    //
    //   機能    ：再生・停止に応じて開始・終了命令を発行する
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void CheckAction_Click(object sender, EventArgs e)
    {
      // '開始・終了状態変更
      var CmdAction = new ClassLinkAction();
      stDev.State.Start = CheckAction.Checked;
      CmdAction.ChangeStartState(ref stDev);
    }

    // '********************************************************
    //   関数名  ：
    //             CheckSave_Click
    //
    //   機能    ：保存・停止に応じてCSV保存を開始・終了する
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void CheckSave_Click(object sender, EventArgs e)
    {
      // The old state is captured before SaveEmgData runs, so that call sees the state before the
      // toggle. The flag is flipped only afterwards.
      bool boSave;
      boSave = stDev.State.Save;
      // '保存・停止状態処理
      var CmdFile = new ClassLinkFile();

      CmdFile.SaveEmgData(ref stDev);

      stDev.State.Save = (!boSave);
    }

    //---< コンフィグＣＨ >-------------------------------------------------

    // '********************************************************
    //   関数名  ：
    //             ButtonPath_Click
    //
    //   機能    ：保存用フォルダを変更する
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void ButtonPath_Click(object sender, EventArgs e)
    {
      // '保存Folder更新
      var CmdDisp = new ClassMainDisp();
      CmdDisp.UpdateFolderPath(ref TextPath);
    }

    // '********************************************************
    //   関数名  ：
    //             ButtonUpdate_Click
    //
    //   機能    ：変更した設定を更新し、設定コマンドを発行する
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void ButtonUpdate_Click(object sender, EventArgs e)
    {
      //・設定変更
      var CmdDisp = new ClassMainDisp();
      // The on-screen settings are copied into stDev first, so the interval recalculated below
      // uses the new Rate.
      CmdDisp.GetDispConf(ref TextPath, ref ComboGain, ref ComboFreq, ref ComboMode, ref ComboFrameRate, ref stDev);

      //---< 表示間隔調整 >---

      TimerGraph.Interval = 100 + (stDev.State.Conf.Rate * 100);

      //・設定送信
      stDev.Send.Cmd = (byte)LinkEnum.Cmd.Gain;
    }

    // '********************************************************
    //   関数名  ：
    //             ButtonStartCan_Click
    //
    //   機能    ：開始画面をキャンセルし、ステータスも戻す
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void ButtonStartCan_Click(object sender, EventArgs e)
    {
      // Clears any queued command along with the start flag, so a cancelled start does not leave a
      // pending send.
      stDev.Send.Cmd = LinkDef.SYSTEM_CMD_SND_NONE;
      stDev.State.Start = false;
    }

    // '********************************************************
    //   関数名  ：
    //             ButtonRelinkCan_Click
    //
    //   機能    ：再接続画面をキャンセルし、ステータスも戻す
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void ButtonRelinkCan_Click(object sender, EventArgs e)
    {
      //・再接続初期化

      stDev.State.Start = false;
      // Link is forced back to OFF only when a relink step is in progress, so cancelling the
      // start screen at any other time leaves the link state unchanged.
      if (stDev.State.Relink.Standby.Step != LinkDef.RELNK_INI_STEP_INI)
      {
        stDev.State.Link = LinkDef.SYSTEM_LINK_OFF;
        stDev.State.Relink.Standby.Step = LinkDef.RELNK_INI_STEP_INI;
      }
    }

    // '********************************************************
    //   関数名  ：
    //             ButtonClose_Click
    //
    //   機能    ：設定閉じるボタン処理
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void ButtonClose_Click(object sender, EventArgs e)
    {
      //・画面表示切替
      PanelMain.Visible = true;
      PanelConf.Visible = false;
    }

    //---< タイマーＣＨ >---------------------------------------------------

    // '********************************************************
    //   関数名  ：
    //             TimerDisp_Tick
    //
    //   機能    ：表示関係の更新を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void TimerDisp_Tick(object sender, EventArgs e)
    {
      var CmdDisp = new ClassMainDisp();
      CmdDisp.UpdateLinkDisp(ref CheckLink, ref ComboDevList, ref CheckAction, ref CheckSave, ref PanelMain, ref MenuTool, ref PanelLink, ref PanelUnlink, ref stDev);
      CmdDisp.UpdateDevState(ref PanelOnOff, ref LabelOnOff, ref ProgressAh, ref CheckAction, ref CheckSave, ref stDev);
      CmdDisp.ChangeConfScreen(ref PanelMain, ref PanelConf, ref stDev);
      CmdDisp.UpdatePanelDispState(ref PanelStart, ref PanelStop, ref PanelReadConf, ref PanelSaveConf, ref PanelOffset, ref stDev);
      CmdDisp.UpdateRelinkPanelDisp(ref PanelRelink, ref stDev);
      CmdDisp.UpdateOffsetProgress(ref ProgressOffset, ref stDev);
      CmdDisp.UpdateScaleDisp(ref LabelUnitX01, ref LabelUnitX02, ref LabelUnitX03, ref LabelUnitX04, ref LabelUnitX05, ref stDev);

      //---< BLE受信デバイス表示 >---

      lock (stGatt.Adv.ArgsList)
      {
        if (ComboDevList.Items.Count < stGatt.Adv.ArgsList.Count)
        {
          ComboDevList.Items.Add(stGatt.Adv.ArgsList[ComboDevList.Items.Count].Advertisement.LocalName);
        }
      }
    }

    // '********************************************************
    //   関数名  ：
    //             TimerGraph_Tick
    //
    //   機能    ：データ表示のための更新を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void TimerGraph_Tick(object sender, EventArgs e)
    {
      var CmdGraph = new ClassGraphDisp();
      CmdGraph.DispGraph(ref PicGraph, ref stDev);
    }

    // '********************************************************
    //   関数名  ：
    //             TimerAh_Tick
    //
    //   機能    ：残容量表示
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void TimerAh_Tick(object sender, EventArgs e)
    {
      var CmdData = new ClassLinkData();
      // The visibility of the settings panel is passed in, so the charge update can depend on
      // whether that screen is open.
      CmdData.UpdateAhData(ref stDev, PanelConf.Visible);
    }

    //---< メニュー >-----------------------------------------------------

    // '********************************************************
    //   関数名  ：
    //             Menu_Click
    //
    //   機能    ：メニュークリック時の処理
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void Menu_Click(object sender, EventArgs e)
    {
      // This handler is shared by all menu items. The sender is compared by reference to choose
      // the action.
      var mstMenuItem = (ToolStripMenuItem)sender;

      //---< ファイル >---

      //・終了
      if (mstMenuItem == MenuClose)
      {
        // Return right after Close, so no other menu branch runs during shutdown.
        Close();
        return;
      }

      //---< ツール >---

      //・オプション設定
      if (mstMenuItem == MenuOptionConf)
      {
        //・画面表示切替
        PanelMain.Visible = false;
        PanelConf.Visible = true;
        return;
      }

      //・オフセット調整
      if (mstMenuItem == MenuOffsetCtrl)
      {
        //・コマンド発行
        stDev.Send.Cmd = (byte)LinkEnum.Cmd.Offset;
      }
    }

    // '********************************************************
    //   関数名  ：
    //             BgWorkerLink_DoWork
    //
    //   機能    ：接続処理を行う
    //             ステータスに応じて、状態遷移を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void BgWorkerLink_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      var CmdAction = new ClassLinkAction();

      //---< 接続処理 >---
      CmdAction.ChangeLinkState(ref BgWorkerCmd, ref BgWorkerRelink, ref stGatt, ref stDev);

      //---< 設定読込み >---
      var CmdFile = new ClassMainFile();
      CmdFile.ReadParamConf(ref TextPath, ref ComboGain, ref ComboFreq, ref ComboMode, ref ComboFrameRate, ref stDev);
    }

    // '********************************************************
    //   関数名  ：
    //             BgWorkerCmd_DoWork
    //
    //   機能    ：コマンドの発行を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void BgWorkerCmd_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      var CmdLinkCmd = new ClassLinkCmd();

      //・接続状態の場合のみ
      while ((stDev.State.Link == LinkDef.SYSTEM_LINK_ON) || (stDev.State.Link == LinkDef.SYSTEM_LINK_EXE))
      {
        //・コマンド送信
        CmdLinkCmd.SendSlcCmd(ref stDev, ref stGatt);
      }
    }

    // '********************************************************
    //   関数名  ：
    //             BgWorkerRelink_DoWork
    //
    //   機能    ：再接続処理を行う
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             e      : イベント発生時の引数を格納したEventArgs
    //   戻り値  ：なし
    // '********************************************************
    private void BgWorkerRelink_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      var CmdLinkAction = new ClassLinkAction();
      // Relink attempts repeat while Link is EXE or ON. Setting Link to OFF elsewhere ends this
      // loop.
      while (stDev.State.Link >= LinkDef.SYSTEM_LINK_EXE)
      {
        CmdLinkAction.DoWorkRelink(ref stDev, ref stGatt);
      }
    }

    // '********************************************************
    //   関数名  ：
    //             OnAdvertisementReceived
    //
    //   機能    ：デバイス情報取得コールバック
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             args   : BluetoothLEアドバタイジングイベント引数
    //   戻り値  ：なし
    // '********************************************************
    private void OnAdvertisementReceived(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
    {
      //・デバイス名取得済みの場合はスキップ
      var szName = args.Advertisement.LocalName;
      if (szName == "")
      {
        return;
      }
      // Devices are de-duplicated by Bluetooth address, so repeated advertisements from one device
      // add only its first entry. Advertisements with an empty LocalName are skipped before this
      // point, so every listed entry has a name to show. The list is locked, as the display timer
      // reads it on the UI thread.
      lock (stGatt.Adv.ArgsList)
      {
        for (var i = 0; i < stGatt.Adv.ArgsList.Count; i++)
        {
          if (stGatt.Adv.ArgsList[i].BluetoothAddress == args.BluetoothAddress)
          {
            return;
          }
        }

        //・受信データ追加
        stGatt.Adv.ArgsList.Add(args);
      }
    }

    // '********************************************************
    //   関数名  ：public static (Global)
    //             CharValueChanged
    //
    //   機能    ：データ受信コールバック
    //
    //   引数    ：
    //             sender : イベントを発生させたコントロールの参照
    //             args   : 特性値変更イベントの引数を含むオブジェクト
    //   戻り値  ：なし
    // '********************************************************
    public static void CharValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
    {
      var stReader = DataReader.FromBuffer(args.CharacteristicValue);
      var abytBuf = new byte[args.CharacteristicValue.Length];
      stReader.ReadBytes(abytBuf);
      stReader.Dispose();

      //・バッファに収まらない場合は未処理データを破棄
      if (stDev.Recv.Raw.Len + abytBuf.LongLength > stDev.Recv.Raw.Data.LongLength)
      {
        stDev.Recv.Raw.Len = 0;
        // Checked only after Len has been reset to 0, so here the chunk is compared against the
        // full buffer capacity.
        if (abytBuf.LongLength > stDev.Recv.Raw.Data.LongLength)
        {
          return;
        }
      }

      //・受信データ追加
      Array.Copy(abytBuf, 0L, stDev.Recv.Raw.Data, stDev.Recv.Raw.Len, args.CharacteristicValue.Length);
      // Len must advance only after the copy, so RecvData sees exactly the bytes that have been
      // stored. For example, with 20 pending bytes and a 12-byte chunk, the copy fills indexes
      // 20..31 and Len becomes 32.
      stDev.Recv.Raw.Len = stDev.Recv.Raw.Len + args.CharacteristicValue.Length;

      //・データ受信処理
      var CmdLink = new ClassLink();
      // This runs on the Bluetooth callback thread rather than the UI thread, and it shares the
      // static stDev and stGatt with the timers and background workers.
      CmdLink.RecvData(ref stDev, ref stGatt);
    }
  }
}
