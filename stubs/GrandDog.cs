// Stand-in for the GrandDog USB dongle library (a Windows device driver that cannot run here).
// No dongle is present: OpenDog answers "dongle not found" and every other call fails the same
// way, so Dog.TestReg refuses. It holds no key and no dongle memory.
public unsafe class GrandDog
{
    public const uint NotFound = 0xA8160002;    //没有找到加密锁

    public uint OpenDog(uint flag, byte* productName, uint* handle)
    {
        *handle = 0;
        return NotFound;
    }

    public uint VerifyPassword(uint handle, byte passwordType, string password, byte* degree)
    {
        return NotFound;
    }

    public uint ReadFile(uint handle, ushort dirId, ushort fileId, uint pos, uint len, byte* buffer)
    {
        return NotFound;
    }

    public uint WriteFile(uint handle, ushort dirId, ushort fileId, uint pos, uint len, byte* buffer)
    {
        return NotFound;
    }

    public uint GetProductCurrentNo(uint handle, uint* number)
    {
        return NotFound;
    }

    public uint GetDogInfo(uint handle, byte* info, uint* length)
    {
        return NotFound;
    }
}
