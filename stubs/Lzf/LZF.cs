// Stand-in for the LZF library's Lzf.LZF (C# port of liblzf): a real compressor whose output liblzf's lzf_decompress reads.
using System;

namespace Lzf
{
    public static class LZF
    {
        const int HashLog = 14;
        const int MaxLiteral = 32;
        const int MaxOffset = 1 << 13;
        const int MaxRef = (1 << 8) + (1 << 3);

        // A literal run is a control byte (run length - 1, below 32) and the bytes;
        // a back reference is (length - 2) in the top 3 bits (7 = one more length byte) and the offset - 1 in 13 bits.
        public static byte[] Compress(byte[] input)
        {
            int n = input.Length;
            var output = new byte[n + n / MaxLiteral + 1];
            var table = new int[1 << HashLog];
            int ip = 0;
            int op = 1;
            int lit = 0;
            while (ip < n - 2)
            {
                int h = ((input[ip] << 16) | (input[ip + 1] << 8) | input[ip + 2]);
                h = (int)(((uint)h * 2654435761u) >> (32 - HashLog));
                int reference = table[h] - 1;
                table[h] = ip + 1;
                int off = ip - reference - 1;
                if (reference >= 0 && off < MaxOffset && input[reference] == input[ip]
                    && input[reference + 1] == input[ip + 1] && input[reference + 2] == input[ip + 2])
                {
                    int maxLen = Math.Min(n - ip, MaxRef);
                    int len = 3;
                    while (len < maxLen && input[reference + len] == input[ip + len])
                    {
                        len++;
                    }
                    CloseLiteral(output, ref op, ref lit);
                    int code = len - 2;
                    if (code < 7)
                    {
                        output[op++] = (byte)((off >> 8) + (code << 5));
                    }
                    else
                    {
                        output[op++] = (byte)((off >> 8) + (7 << 5));
                        output[op++] = (byte)(code - 7);
                    }
                    output[op++] = (byte)off;
                    op++;
                    ip += len;
                }
                else
                {
                    Literal(output, ref op, ref lit, input[ip++]);
                }
            }
            while (ip < n)
            {
                Literal(output, ref op, ref lit, input[ip++]);
            }
            if (lit > 0)
            {
                output[op - lit - 1] = (byte)(lit - 1);
            }
            else
            {
                op--;
            }
            Array.Resize(ref output, op);
            return output;
        }

        // op always leaves room for the control byte of the run in progress.
        static void Literal(byte[] output, ref int op, ref int lit, byte b)
        {
            output[op++] = b;
            if (++lit == MaxLiteral)
            {
                output[op - lit - 1] = (byte)(lit - 1);
                lit = 0;
                op++;
            }
        }

        static void CloseLiteral(byte[] output, ref int op, ref int lit)
        {
            if (lit > 0)
            {
                output[op - lit - 1] = (byte)(lit - 1);
                lit = 0;
            }
            else
            {
                op--;
            }
        }
    }
}
