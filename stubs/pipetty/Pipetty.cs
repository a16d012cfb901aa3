// Stand-in for the pipetty Pro electronic pipette (a device), reached over its Bluetooth serial port.
// It answers shared/protocol.md as the program expects, on one end of a socat pty pair whose other end is
// the link COMn in the working directory, and registers that port in Win32_PnPEntity.txt (the WMI stand-in).
// The status poll (0x46) walks through the states a user pressing the pipette's switches would cause.
// Logging records (0x78) are made from lines on standard input: "absorb 12.5", "dispense 5".
// Each command received is printed on standard output ("cmd 12-32-00-01": command and payload in hex).
// Usage: mono pipetty.exe [--port COM7] [--model 0|1|2] [--mac 001122334455] [--no P-0001] [--max 15.0]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

class Pipetty
{
    const byte STX = 0x02, ETX = 0x03, ENQ = 0x05, ACK = 0x06, ESC = 0x1B, NAK = 0x15, INVALID = 0x16;

    static FileStream s_Port;                           // read side of the pipette's pty
    static FileStream s_PortOut;                        // write side (Mono's FileStream would resend what it read)
    static readonly object s_Lock = new object();
    static readonly byte[] s_Flash = new byte[128];
    static string s_strNo = "P-0001";
    static int s_nMode;                                  // 0 remote off/on, 0x10 super-multi, 0x20 single-forward, 0x58 logging
    static int s_nFunc = 0x0100;                         // function code reported to 0x46
    static readonly Queue<int> s_Steps = new Queue<int>();
    static int s_nDispenseLeft;
    static int s_nLogId;
    static readonly Queue<byte[]> s_Records = new Queue<byte[]>();
    static int s_nRecordSent;

    static void Main(string[] args)
    {
        string strPort = "COM7", strMac = "001122334455";
        int nModel = 0;
        for (int i = 0; i < s_Flash.Length; i++) s_Flash[i] = 0xFF;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") strPort = args[i + 1];
            if (args[i] == "--model") nModel = int.Parse(args[i + 1]);
            if (args[i] == "--mac") strMac = args[i + 1];
            if (args[i] == "--no") s_strNo = args[i + 1];
            if (args[i] == "--max")
            {
                int nMax = (int)Math.Round(double.Parse(args[i + 1], CultureInfo.InvariantCulture) * 10);
                s_Flash[8] = (byte)(nMax & 0xFF);
                s_Flash[9] = (byte)(nMax >> 8);
            }
        }
        s_Flash[6] = (byte)nModel;

        string strDevice = strPort + ".pipetty";
        File.Delete(strPort);
        File.Delete(strDevice);
        var socat = Process.Start(new ProcessStartInfo("socat", "pty,link=" + strPort + ",raw,echo=0 pty,link=" + strDevice + ",raw,echo=0") { UseShellExecute = false });
        while (!File.Exists(strPort) || !File.Exists(strDevice)) Thread.Sleep(20);
        var hold = new FileStream(strPort, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);   // keeps the pty up while the program closes and reopens it
        s_Port = new FileStream(strDevice, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
        s_PortOut = new FileStream(strDevice, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        var entities = new List<string>();
        if (File.Exists("Win32_PnPEntity.txt")) entities.AddRange(File.ReadAllLines("Win32_PnPEntity.txt"));
        entities.RemoveAll(l => l.Contains("(" + strPort + ")"));
        entities.Add("Name=Standard Serial over Bluetooth link (" + strPort + ")\tDeviceID=BTHENUM\\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0002\\7&1A2B3C4D&0&" + strMac + "_C00000000");
        File.WriteAllLines("Win32_PnPEntity.txt", entities.ToArray());

        new Thread(Serve) { IsBackground = true }.Start();
        new Thread(Resend) { IsBackground = true }.Start();
        Console.WriteLine("ready " + strPort);
        string strLine;
        while ((strLine = Console.ReadLine()) != null)
        {
            string[] items = strLine.Trim().Split(' ');
            if (items.Length == 2 && (items[0] == "absorb" || items[0] == "dispense"))
            {
                int nValue = (int)Math.Round(double.Parse(items[1], CultureInfo.InvariantCulture) * 10);
                int nWord = (++s_nLogId & 0x3FFF) | (3 << 14);
                lock (s_Lock) s_Records.Enqueue(Frame(0x78, (byte)(nWord & 0xFF), (byte)(nWord >> 8), (byte)(items[0] == "absorb" ? 0x90 : 0x80), (byte)(nValue & 0xFF), (byte)(nValue >> 8)));
            }
        }
        try { socat.Kill(); } catch (Exception) { }
        hold.Dispose();
    }

    static byte Next()
    {
        int n = s_Port.ReadByte();
        if (n < 0) throw new EndOfStreamException();
        return (byte)n;
    }

    static void Send(byte[] data)
    {
        lock (s_Lock)
        {
            s_PortOut.Write(data, 0, data.Length);
            s_PortOut.Flush();
        }
    }

    static byte[] Frame(byte cmd, params byte[] payload)
    {
        var data = new byte[payload.Length + 5];
        data[0] = STX;
        data[1] = (byte)((payload.Length + 2) & 0xFF);
        data[2] = (byte)((payload.Length + 2) >> 8);
        data[3] = cmd;
        payload.CopyTo(data, 4);
        data[data.Length - 1] = ETX;
        return data;
    }

    /// <summary>Largest volume (0.1 µL) the pipette takes: the model's, or the user's maximum from flash.</summary>
    static int MaxVolume()
    {
        int nMax = new[] { 200, 2500, 10000 }[Math.Min((int)s_Flash[6], 2)];
        if (s_Flash[8] != 0xFF && s_Flash[9] != 0xFF) nMax = Math.Min(nMax, s_Flash[8] | (s_Flash[9] << 8));
        return nMax;
    }

    static void Serve()
    {
        while (true)
        {
            byte b = Next();
            if (b == ENQ)
            {
                Console.WriteLine("enq");
                Send(new[] { ACK });
            }
            else if (b == ESC)
            {
                byte cmd = Next();
                if (cmd == 'V')
                {
                    Next();
                    Send(Encoding.ASCII.GetBytes("\x1bv1.00.00SIM"));
                }
                else if (cmd == 'R' || cmd == 'W')
                {
                    int nBank = Next() & 0x0F;
                    Console.WriteLine("esc " + (char)cmd + " " + nBank);
                    if (cmd == 'W') for (int i = 0; i < 8; i++) s_Flash[nBank * 8 + i] = Next();
                    Next();
                    var reply = new byte[12];
                    reply[0] = ESC;
                    reply[1] = (byte)(cmd == 'R' ? 'r' : 'w');
                    reply[2] = (byte)nBank;
                    Array.Copy(s_Flash, nBank * 8, reply, 3, 8);
                    reply[11] = 0x0D;
                    Send(reply);
                }
            }
            else if (b == STX)
            {
                int nLength = Next() | (Next() << 8);
                var body = new byte[nLength];
                for (int i = 0; i < nLength; i++) body[i] = Next();
                Command(body);
            }
        }
    }

    static void Command(byte[] body)
    {
        byte cmd = body[0];
        Console.WriteLine("cmd " + BitConverter.ToString(body, 0, body.Length - 1));
        switch (cmd)
        {
            case 0x13: s_nMode = 0x13; Send(Frame(cmd, ACK)); break;
            case 0x14: s_nMode = 0; Send(Frame(cmd, ACK)); break;
            case 0x4E:
                var no = new byte[30];
                Encoding.ASCII.GetBytes(s_strNo, 0, Math.Min(30, s_strNo.Length), no, 0);
                var reply = new byte[34];
                reply[0] = STX; reply[1] = 0x1F; reply[2] = 0x00;
                no.CopyTo(reply, 3);
                reply[33] = ETX;
                Send(reply);
                break;
            case 0x4F:
                s_strNo = Encoding.ASCII.GetString(body, 1, 30).TrimEnd('\0');
                Send(Frame(cmd, ACK));
                break;
            case 0x4C: Send(Frame(cmd, 0x00, 3)); break;
            case 0x1A: Send(Frame(cmd, 0xE8, 0x03, 2)); break;
            case 0x17: Send(Frame(cmd, (body[1] | (body[2] << 8)) <= MaxVolume() ? ACK : INVALID)); break;
            case 0x10: Enter(0x10, 0x0A00); Send(Frame(cmd, ACK)); break;
            case 0x20: Enter(0x20, 0x0B00); Send(Frame(cmd, ACK)); break;
            case 0x1F:
            case 0x2F: Enter(0x13, 0x0100); Send(Frame(cmd, ACK)); break;
            case 0x46: lock (s_Lock) { if (s_Steps.Count > 0) s_nFunc = s_Steps.Dequeue(); } Send(Frame(cmd, (byte)(s_nFunc & 0xFF), (byte)(s_nFunc >> 8), 3)); break;
            case 0x11:
                if ((body[1] | (body[2] << 8)) > MaxVolume()) { Send(Frame(cmd, INVALID)); break; }
                s_nDispenseLeft = body[3];
                Steps(0x0A20, 0x0A24, 0x0A30);
                Send(Frame(cmd, ACK));
                break;
            case 0x12:
                s_nDispenseLeft--;
                Steps(0x0A34, 0x0A38, s_nDispenseLeft > 0 ? 0x0A30 : 0x0A14);
                Send(Frame(cmd, ACK));
                break;
            case 0x1E: Steps(0x0A14); Send(Frame(cmd, s_nMode == 0x10 ? ACK : NAK)); break;
            case 0x21:
                if ((body[1] | (body[2] << 8)) > MaxVolume()) { Send(Frame(cmd, body[3], INVALID)); break; }
                Steps(0x0B24, 0x0B28, 0x0B2C, 0x0B2E);
                Send(Frame(cmd, body[3], ACK));
                break;
            case 0x22: Steps(0x0B40, 0x0B44, 0x0610); Send(Frame(cmd, body[1], ACK)); break;
            case 0x23:
                if ((body[1] | (body[2] << 8)) > 0) Steps(0x0620, 0x0624, 0x0B84, 0x0B00); else Steps(0x0B84, 0x0B00);
                Send(Frame(cmd, ACK));
                break;
            case 0x2E: Steps(0x0B00); Send(Frame(cmd, s_nMode == 0x20 ? ACK : NAK)); break;
            case 0x58: s_nMode = 0x58; Send(Frame(cmd, ACK)); break;
            case 0x59: s_nMode = 0x13; Send(Frame(cmd, ACK)); break;
            case 0x78:
                lock (s_Lock) { if (s_Records.Count > 0 && (s_Records.Peek()[4] | ((s_Records.Peek()[5] & 0x3F) << 8)) == (body[1] | (body[2] << 8))) { s_Records.Dequeue(); s_nRecordSent = 0; } }
                break;
        }
    }

    static void Enter(int nMode, int nFunc)
    {
        lock (s_Lock) { s_nMode = nMode; s_nFunc = nFunc; s_Steps.Clear(); }
    }

    /// <summary>The states the next polls report, one a poll; the last stays until the next command.</summary>
    static void Steps(params int[] steps)
    {
        lock (s_Lock)
        {
            s_Steps.Clear();
            foreach (int n in steps) s_Steps.Enqueue(n);
        }
    }

    /// <summary>Sends the oldest unacknowledged log record, again every second until the program ACKs it.</summary>
    static void Resend()
    {
        while (true)
        {
            byte[] record = null;
            lock (s_Lock) { if (s_nMode == 0x58 && s_Records.Count > 0 && Environment.TickCount - s_nRecordSent > 1000) { record = s_Records.Peek(); s_nRecordSent = Environment.TickCount; } }
            if (record != null) Send(record);
            Thread.Sleep(50);
        }
    }
}
