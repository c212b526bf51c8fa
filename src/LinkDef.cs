/// <summary>
/// bluetoothリンクデータ定義
/// (1) 送信データ
///     idx size detail
///       0 3D   STX
///       1 'M'  モード
///       2 'V'  初期表示( M:M系センサ V:V系センサ )
///       3 'M'
///       4 ETX
///       0 3D   STX
///       1 'O'  センサ停止
///       2 'P'
///       3 'S'
///       4 ETX
///       0 3D   STX
///       1 'A'  ACK
///       2 'C'
///       3 'K'
///       4 ETX
///       0 3D   STX
///       1 'A'  アドレス
///       2 'D'
///       3 'H'  アドレス上位
///       4 'L'  アドレス下位
///       5 ETX
///       0 3D   STX
///       1 'V'  バージョン
///       2 'E'
///       3 'R'
///       4 1B
///       5 1B
///       6 1B
///       7 ETX
///       0 3D   STX
///       1 'C'  設定値
///       2 'N'
///       3 'F'
///       4 1B   課題配置情報
///       5 1B   
///       6 ETX
///       0 3D   STX
///       1 'R'  リクエスト
///       2 'Q'
///       3 'U'
///       4 1B
///       5 1B
///       6 ETX
/// (2) 受信データ
///     idx size detail
///       0 3D   STX
///       1 1B   フレームあたりのEMGデータ取得数
///       2 3B   加速度（左右上下）
///       5 3B   加速度（前後）
///       8 3B   角速度（左右上下）
///      11 3B   角速度（前後）
///      14 3B   盗聴強度
///      17 3B   盗聴強度
///      20 3B   盗聴強度
///      23 3B   盗聴強度
///      26 3B   盗聴強度
///      29 4B EMGデータ1
///      33 4B EMGデータ2
///      37 4B EMGデータ3
///      41 4B EMGデータ4
///      45 4B EMGデータ5
///      49 4B EMGデータ6
///      53 4B EMGデータ7
///      57 4B EMGデータ8
///      61 4B EMGデータ9
///      65 4B EMGデータ10
///      69   ETX
///       0 3D   STX
///       1 3B   加速度（左右上下）
///       4 3B   加速度（前後）
///       7 3B   角速度（左右上下）
///      10 3B   角速度（前後）
///      13 3B   盗聴強度
///      16 3B   盗聴強度
///      19 3B   盗聴強度
///      22 3B   盗聴強度
///      25 3B   盗聴強度
///      28   ETX
/// </summary>
public static class LinkDef {
    //--- 受信電圧値入力最大数
    public static readonly int    RAW_MAX              = 128000;
    //--- Stream Serverで使用している定義値
    public static readonly int    RECV_EMG_LONG_MAX   = 32;
    /// <summary>
    /// The short capacity is half the long one; both are fixed by the stream server and must change
    /// only together with it.
    /// </summary>
    public static readonly int    RECV_EMG_SHORT_MAX  = 16;
    //--- グラフ１画面あたりのデータ数
    public static readonly int    GRAPH_MAX           = 5000;
    //--- X軸分割数
    public static readonly int    XLINE_DIV_CNT       = 20;
    //--- Y軸分割数
    public static readonly int    YLINE_DIV_CNT       =  4;
    //--- グラフファイル分割数
    public static readonly int    SCALE_DATA_CNT      = GRAPH_MAX / XLINE_DIV_CNT;
    //--- 保存最大値
    public static readonly int    SAVE_MAX            = 10000000;
    //--- 制御コード
    public static readonly byte   STX                 = 0x02; // (1) テキストの先頭
    /// <summary>
    /// Payload bytes are not escaped in the layout, so a data byte equal to ETX can appear inside a
    /// frame; the fixed lengths, not a search for ETX, have to delimit it.
    /// </summary>
    public static readonly byte   ETX                 = 0x03; // (1) テキストの終わり
    /// <summary>
    /// The ACK frame sends the letters A, C, K; this byte value is a separate control code.
    /// </summary>
    public static readonly byte   ACK                 = 0x06; // (1) データ受信完了
    //--- EMG最大値
    public static readonly int    VALUE_MAX           = 4095;   // 12ビットADを前提
    //--- 電文長
    public static readonly uint   LEN_START           =  3;     // (1) モード + 初期表示 + ETX
    /// <summary>
    /// Lengths count the bytes after STX, so each frame on the wire is one byte longer than its LEN
    /// value.
    /// </summary>
    public static readonly uint   LEN_STOP            =  3;     // (1) STOP + ETX
    public static readonly uint   LEN_ACK             =  3;     // (1) ACK + ETX
    public static readonly uint   LEN_AH              =  5;     // (1) AH + ETX
    public static readonly uint   LEN_VER             =  6;     // (1) VER + ETX
    public static readonly uint   LEN_CONF            =  6;     // (1) CNF + 課題配置情報 + ETX
    /// <summary>
    /// Not derived from the layout in the summary: the long frame there runs STX, 1 count byte, 28
    /// bytes of motion and strength fields and 40 bytes of EMG, so the ETX sits at offset 69.
    /// </summary>
    public static readonly uint   LEN_LONG_DATA       = 54;
    /// <summary>
    /// Matches the short frame layout, 9 three-byte fields after STX, which puts the ETX at offset
    /// 28.
    /// </summary>
    public static readonly uint   LEN_SHORT_DATA      = 28;
    public static readonly uint   LEN_REQ             =  6;     // (1) REQ + AH + ETX
    /// <summary>
    /// Error replies share the three-byte length of the stop and ACK frames.
    /// </summary>
    public static readonly uint   LEN_SRAM_ERR        =  3;
    public static readonly uint   LEN_FLASH_ERR       =  3;
    public static readonly uint   LEN_MODE_ERR        =  3;
    //--- リンク状態
    public const byte             SYSTEM_LINK_OFF     = (byte)LinkEnum.State.Non;
    public const byte             SYSTEM_LINK_ST      = (byte)LinkEnum.State.IsBusyLink;
    public const byte             SYSTEM_LINK_QUIT    = (byte)LinkEnum.State.IsBusyUnlink;
    public const byte             SYSTEM_LINK_EXE     = (byte)LinkEnum.State.IsBusyUpdate;
    public const byte             SYSTEM_LINK_ON      = (byte)LinkEnum.State.Comp;
    //--- 送信コマンド
    public const byte             SYSTEM_CMD_SND_NONE     = (byte)LinkEnum.Cmd.Non;
    public const byte             SYSTEM_CMD_SND_START    = (byte)LinkEnum.Cmd.Start;
    public const byte             SYSTEM_CMD_SND_STOP     = (byte)LinkEnum.Cmd.Stop;
    public const byte             SYSTEM_CMD_SND_QUIT     = (byte)LinkEnum.Cmd.PerfStop;
    public const byte             SYSTEM_CMD_SND_VER      = (byte)LinkEnum.Cmd.Ver;
    public const byte             SYSTEM_CMD_SND_ALL_CONF = (byte)LinkEnum.Cmd.ReadConf;
    //--- 再接続ステップ（待機中）
    public const byte             RELNK_INI_STEP_INI      = (byte)LinkEnum.Step.CheckServ;
    public const byte             RELNK_INI_STEP_CLOSE    = (byte)LinkEnum.Step.Unlink;
    public const byte             RELNK_INI_STEP_WAIT     = (byte)LinkEnum.Step.Relink;
    //--- 再接続ステップ（測定中）
    public const byte             RELNK_ACT_STEP_INI      = (byte)LinkEnum.Step.CheckCmd;
    public const byte             RELNK_ACT_STEP_CHK      = (byte)LinkEnum.Step.CheckSeq;
    public const byte             RELNK_ACT_STEP_CLOSE    = (byte)LinkEnum.Step.Unlink;
    public const byte             RELNK_ACT_STEP_WAIT     = (byte)LinkEnum.Step.Relink;
    public const byte             RELNK_ACT_STEP_END      = (byte)LinkEnum.Step.DataReq;
    public const byte             RELNK_ACT_STEP_RCV      = (byte)LinkEnum.Step.RecvWait;
    //--- リンク確認リトライ最大数
    public const byte             LINKSTATE_RTRY_MAX      = 3;
    //--- 受信コマンド
    public const byte             UINT8_CMD_START             = 0x01;
    public const byte             UINT8_CMD_STOP              = 0x02;
    public const byte             UINT8_CMD_VERSION_REQ       = 0x05;
    public const byte             UINT8_CMD_ACK               = 0x06;
    public const byte             UINT8_CMD_AH_REQ            = 0x07;
    public const byte             UINT8_CMD_CONF_READ_ALL_REQ = 0x0B;
    public const byte             UINT8_CMD_ERR_SRAM          = 0x0F;
    public const byte             UINT8_CMD_ERR_FLASH         = 0x2F;
    public const byte             UINT8_CMD_ERR_MODE          = 0x3F;
    //--- データ送出コマンド（マスク後の値）
    public const byte             UINT8_CMD_MASK              = 0x0F;
    public const byte             UINT8_CMD_DATA_SHORT        = 0x03;
    public const byte             UINT8_CMD_DATA_LONG         = 0x04;
    public const byte             UINT8_CMD_DATA_REQ          = 0x0C;
    //--- 最短電文長
    public const byte             UINT8_RCV_MIN_LEN           = 3;
}
/// <summary>
/// 設定ファイル定義定数
/// </summary>
public static class ConfDef {
    //--- iniファイルエントリ定義
    public static readonly string       INI_SEC_BLE         = "BluetoothLE";
    /// <summary>
    /// Key names are read and written as stored settings, so renaming one orphans existing settings
    /// files.
    /// </summary>
    public static readonly string       INI_KEY_PATH        = "FilePath";
    public static readonly string       INI_KEY_RATE        = "FrameRate";
    public static readonly string       INI_KEY_TENTH       = "GainTenth";
}
