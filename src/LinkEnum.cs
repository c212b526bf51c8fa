/// <summary>
/// Byte-sized codes for the link: State tracks connection progress, Step orders the relink stages
/// that code compares with CheckSeq, and Cmd numbers the pending command, whose values also serve
/// as several reply codes.
/// </summary>
public static class LinkEnum
{
    public enum State : byte
    {
        Non = 0x00,
        IsBusyLink,
        IsBusyUnlink,
        IsBusyUpdate,
        Comp,
    }
    public enum Step : byte
    {
        CheckServ = 0x00,
        CheckCmd,
        CheckSeq,
        Unlink,
        Relink,
        DataReq,
        RecvWait,
    }
    public enum Cmd : byte
    {
        Non = 0x00,
        Start = 0x01,
        Stop = 0x02,
        PerfStop = 0x03,
        Gain = 0x04,
        Freq = 0x05,
        CalcMode = 0x06,
        Ah = 0x07,
        Ver = 0x08,
        Offset = 0x09,
        ReadConf = 0x0A,
        DataReq = 0x0B,
        DataReqAck = 0x0C,
    }
}
