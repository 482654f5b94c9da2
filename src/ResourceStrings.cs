/*
 * Maps integer ids to strings stored in an embedded manifest resource. GetString checks a
 * StringCache under a lock. On a miss it opens the resource through a BlobReader, reads a header,
 * seeks to an offset derived from the id and a seed, and reads a length word whose flag bits
 * choose ASCII, transient or compressed handling. It then unmixes the bytes with ByteMixer and
 * possibly the public key token, and expands them with Decompress. The static constructor
 * classifies its caller into callerSeed and callerKind, which the first open folds into streamSeed
 * and state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class ResourceStrings
{
    /// <summary>
    /// Reads little-endian integers and byte runs from a stream. ReadInt16 and ReadInt32 share one
    /// 4-byte buffer, so their results must be taken before the next read.
    /// </summary>
    sealed class BlobReader
    {
        public BlobReader(Stream source)
        {
            stream = source;
            // Four bytes is the widest read Fill is asked for, by ReadInt32.
            buffer = new byte[4];
        }

        /// <summary>
        /// GetString sets Position through this before each entry; after Close it returns null.
        /// </summary>
        public Stream GetStream()
        {
            return stream;
        }

        public short ReadInt16()
        {
            Fill(2);
            // Little-endian: bytes 0x34, 0x12 give 0x1234. The cast makes values with bit 15 set
            // negative.
            return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32()
        {
            Fill(4);
            // Little-endian: bytes 01 00 00 80 give 0x80000001, a negative int, because byte 3
            // lands in the sign bit.
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Fills buffer[0..count) or throws EndOfStreamException. Stream.Read may return fewer
        /// bytes than asked, so it loops, and a zero read means the stream ended.
        /// </summary>
        void Fill(int count)
        {
            int filled = 0;
            int read = 0;

            // For one byte, ReadByte is used, and its -1 signals end of stream.
            if (count == 1) {
                read = stream.ReadByte();
                if (read == -1)
                    ThrowEndOfStream();
                buffer[0] = (byte)read;
                return;
            }

            do {
                read = stream.Read(buffer, filled, count - filled);
                if (read == 0)
                    ThrowEndOfStream();
                filled += read;
            } while (filled < count);
        }

        /// <summary>
        /// The field is nulled before closing, so a second Close does nothing. The buffer is
        /// dropped as well.
        /// </summary>
        public void Close()
        {
            Stream source = stream;
            stream = null;
            if (source != null)
                source.Close();
            buffer = null;
        }

        /// <summary>
        /// Returns up to count bytes. Unlike Fill it does not throw at end of stream but returns a
        /// shorter array: asking for 10 with 6 left yields 6 bytes. A negative count throws.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException();

            byte[] result = new byte[count];

            int total = 0;
            do {
                // count holds the bytes still wanted, because it drops after each partial read,
                // and total is the write offset.
                int read = stream.Read(result, total, count);
                if (read == 0)
                    break;
                total += read;
                count -= read;
            } while (count > 0);

            // Trims the array to the bytes actually read.
            if (total != result.Length) {
                byte[] shortened = new byte[total];
                Buffer.BlockCopy(result, 0, shortened, 0, total);
                result = shortened;
            }

            return result;
        }

        Stream stream;
        byte[] buffer;
    }

    /// <summary>
    /// Runs once, before the first use of the class. NoInlining keeps this method as its own frame.
    /// The trace skips one frame and depth is then decremented, so frame 0 is the caller of this
    /// constructor. Its declaring type picks exactly one CallerKind flag and one XOR into seed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ResourceStrings()
    {
        StackFrame frame;
        int depth;
        MethodBase method;
        int baseValue;
        int mask;
        baseValue = 787735669;
        mask = baseValue ^ 613549104;
        // StringCache rounds the capacity computed here up to a power of two.
        cache = new StringCache(baseValue + -613546050 ^ mask);
        depth = 1;
        Type callerType;
        StackTrace trace = new StackTrace(depth, false);
        depth--;
        frame = trace.GetFrame(depth);
        int seed;
        seed = ~-(-~~-~-~(537495200 - baseValue - mask)) ^ -~~-~-(-~~-~(-1276125856 + baseValue + mask));
        method = frame == null ? null : frame.GetMethod();
        if (frame != null) {
            seed ^= ~-~-~-(-~~-~((-648805324 ^ baseValue) - mask));
        }
        callerType = (object)method == null ? null : method.DeclaringType;
        // The four cases are exclusive: a RuntimeMethodHandle caller, no method available, a type
        // from another assembly, or a type from this assembly.
        if (callerType == typeof(RuntimeMethodHandle)) {
            callerKind |= CallerKind.ReflectionCall;
            seed ^= (baseValue + -613548307 ^ mask) + depth;
        } else if (callerType == null) {
            seed ^= ~-(-~~-~-~-~((baseValue ^ -613520524) + mask));
            callerKind |= CallerKind.NoCaller;
        } else if (callerType.Assembly != typeof(ResourceStrings).Assembly) {
            callerKind |= CallerKind.ForeignAssembly;
            seed ^= 110653113 + baseValue - mask;
        } else {
            callerKind |= CallerKind.OwnAssembly;
            seed ^= -~-~~-(-~~(baseValue ^ -613571027 ^ mask)) - depth;
        }

        // callerSeed still has its default of zero here, so this stores seed. The first open of
        // the reader in GetString reads it once and clears it.
        callerSeed = seed + callerSeed;
    }

    /// <summary>
    /// Fills all of target from source starting at index. A flag byte comes before each group of
    /// eight items. Its bits, taken from low to high, mark each item as a literal byte (bit clear)
    /// or a two-byte back-reference (bit set).
    /// </summary>
    private static void Decompress(byte[] source, int index, byte[] target)
    {
        int written = 0, flags = 0, bit = 128, length = target.Length;

        while (written < length) {
            // bit starts at 128, so the first shift gives 0x100 and forces a flag-byte read before
            // the first item. After bit 128 the next shift wraps again.
            if ((bit <<= 1) == 0x100) {
                bit = 1;
                flags = source[index++];
            }

            if ((flags & bit) != 0) {
                // The top six bits of the first byte give count minus 3, so counts run from 3 to
                // 66. The low two bits plus the second byte give a 10-bit distance. Bytes 0x09
                // 0x05 give count 2+3=5 and distance 0x905&0x3FF=261.
                int count = (source[index] >> 2) + 3;
                int distance = ((source[index] << 8) | source[index + 1]) & 0x3FF;

                index += 2;

                int from = written - distance;
                // A distance reaching before the start of target ends decoding, leaving the rest
                // of target zero.
                if (from < 0)
                    return;

                // Copying goes byte by byte, so a distance smaller than count repeats recent
                // output. The copy stops at the end of target even in the middle of a run.
                while (--count >= 0 && written < length) {
                    target[written++] = target[from++];
                }
            } else {
                target[written++] = source[index++];
            }
        }
    }

    /// <summary>
    /// Returns the string for id and decodes it on a cache miss. The lock on cache guards every
    /// static field below. The loop repeats only for link entries, whose length word equals a
    /// marker value. Such an entry holds four bytes that give a replacement id, which is then
    /// looked up.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        string result;
        int baseKey = 1271665002;
        int offset = 1993110709 + baseKey;
        int seed;
        int length;
        byte[] entryKey;

        lock (cache) {
            while (true) {
                result = cache.Get(id);
                if (result != null)
                    return result;

                // Opens the resource lazily. This runs again if an earlier call released the
                // reader.
                if (reader == null) {
                    Assembly executing = Assembly.GetExecutingAssembly();

                    state = state | ((baseKey ^ -1988294197) - offset);
                    // The resource name is built two characters per int: the high 16 bits, then
                    // the low 16 bits of each part.
                    StringBuilder name = new StringBuilder();
                    int part = baseKey + 295667842 + offset;
                    name.Append((char)(part >> 16)).Append((char)(part));
                    part = (baseKey ^ -1453934774) - offset;
                    name.Append((char)(part >> 16)).Append((char)(part));
                    part = 295405697 + baseKey + offset;
                    name.Append((char)(part >> 16)).Append((char)(part));
                    part = 778352530 - baseKey - offset;
                    name.Append((char)(part >> 16)).Append((char)(part));
                    part = (baseKey ^ 379816076) + offset;
                    name.Append((char)(part >> 16)).Append((char)(part));
                    Stream stream = executing.GetManifestResourceStream(name.ToString());
                    // The table is absent from this build: every entry is blank (see README).
                    if (stream == null)
                        return string.Empty;
                    // Repeats the constructor's caller inspection for this call, but folds the
                    // result into state rather than seed.
                    int depth = 1;
                    StackTrace trace = new StackTrace(depth, false);
                    state ^= 241479887 - baseKey - offset | depth;
                    depth--;
                    StackFrame frame = trace.GetFrame(depth);
                    MethodBase method = frame == null ? null : frame.GetMethod();
                    state ^= depth + (-241473289 + baseKey + offset);
                    Type callerType = (object)method == null ? null : method.DeclaringType;
                    if (frame == null)
                        state ^= 241692732 - baseKey - offset;
                    bool suspicious;
                    suspicious = callerType == typeof(RuntimeMethodHandle);
                    state ^= (baseKey ^ 1990945771) + offset;
                    if (!suspicious) {
                        suspicious = callerType == null;
                        if (suspicious)
                            state ^= 241692700 - baseKey - offset;
                    }

                    // trace comes from new and so is never null, so this toggles bit 5 of state
                    // exactly when the caller was reflection or unknown.
                    if (suspicious == !(trace == null))
                        state = 32 ^ state;
                    state ^= baseKey ^ -1990947309 ^ offset | 1 + depth;

                    reader = new BlobReader(stream);

                    // The header word XORed with a constant gives headerLength. A nonzero value is
                    // the length of one key shared by all entries. Zero means a second word gives
                    // a fixed per-entry key length, where -1 means each entry stores its own
                    // length.
                    short headerLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~(-241478021 + baseKey + offset)));
                    if (headerLength == 0)
                        keyLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~(241501739 - baseKey ^ offset)));
                    else
                        sharedKey = reader.ReadBytes(headerLength);

                    AssemblyName assemblyName;
                    try {
                        assemblyName = executing.GetName();
                    } catch {
                        assemblyName = new AssemblyName(executing.FullName);
                    }

                    // An empty token is turned into null, so later tests only check for null.
                    publicKeyToken = assemblyName.GetPublicKeyToken();
                    if (publicKeyToken != null && publicKeyToken.Length == 0)
                        publicKeyToken = null;

                    // callerSeed is used once and zeroed, so reopening after a release starts from
                    // zero for that part.
                    seed = callerSeed;
                    callerSeed = 0;
                    long trust = TrustGuard.ComputeSeed();

                    // Only the low 32 bits of TrustGuard's value enter the seed.
                    seed ^= (int)((uint)trust);
                    seed ^= (baseKey ^ 449191674) + offset;
                    seed ^= -~~-~-~-~(baseKey + -94310474 - offset);
                    state = state & (422808279 - baseKey ^ offset) ^ -241466629 + baseKey + offset;
                    // Kept so that later calls, in the else branch, reuse the seed without
                    // reopening.
                    streamSeed = seed;

                    // If callerKind has none of the masked flag bits, state is overwritten with a
                    // fixed value.
                    if (((int)callerKind & -~-~-~~-(-~~(-1993110697 - baseKey ^ offset))) == 0)
                        state = baseKey + 1993154671 - offset;
                } else
                    seed = streamSeed;

                // For this one state value the call returns a fixed three-character string and
                // reads no entry.
                if (state == -1993066747 - baseKey + offset) {
                    char[] chars = new char[3];
                    chars[0] = (char)(-1990944979 ^ baseKey ^ offset);
                    chars[1] = '0';
                    chars[2] = (char)(-1993110621 - baseKey + offset);
                    return new string(chars);
                }

                // Here + and - bind tighter than ^, so constants are summed before the XOR. The
                // same id therefore lands at a different offset under a different seed.
                int position = id ^ 522540396 + baseKey - offset ^ seed;
                position ^= (baseKey ^ 415484703) + offset;

                reader.GetStream().Position = position;

                // The key is the shared header key, or else a per-entry key whose length is the
                // header's fixed value or is read from the entry when that value is -1. A length
                // of 0 means no key.
                if (sharedKey != null)
                    entryKey = sharedKey;
                else {
                    short entryKeyLength;
                    if (keyLength == -1)
                        entryKeyLength = (short)(reader.ReadInt16() ^ (241501146 - baseKey ^ offset) ^ position);
                    else
                        entryKeyLength = keyLength;

                    if (entryKeyLength == 0)
                        entryKey = null;
                    else {
                        entryKey = reader.ReadBytes(entryKeyLength);
                        for (int i = 0; i != entryKey.Length; i++)
                            entryKey[i] ^= (byte)(streamSeed >> ((i & 3) << 3));
                    }
                }

                // The length word is unmasked with the position, a constant and the seed. The
                // marker value checked next means a link entry.
                length = reader.ReadInt32() ^ position ^ ~-(-~-~-~~-~(-1818629536 + baseKey - offset)) ^ seed;
                if (length != (1990944907 ^ baseKey ^ offset))
                    break;

                byte[] link = reader.ReadBytes(4);
                id = 1509883658 + baseKey - offset ^ seed;
                // The link bytes are placed as 2, 0, 3, 1 from low to high and XORed with the
                // negated mixed id to give the next id.
                id = (link[2] | link[3] << 16 | link[0] << 8 | link[1] << 24) ^ -id;
            }

            // Three flag bits of the length word select ASCII text, no caching and compression.
            // The mask below clears them, leaving the byte count.
            bool asciiText = (length & -919368885 - baseKey + offset) != 0;
            bool transient = (length & 154372939 - baseKey + offset) != 0;
            bool compressed = (length & (baseKey + -1764985675 ^ offset)) != 0;
            length &= (baseKey ^ -1722509452) - offset;

            // entryKey may be null here when the entry has no key.
            byte[] data = ByteMixer.Mix(entryKey, reader.ReadBytes(length));

            // Each byte is XORed with token byte i mod 8 rotated left by 3: token byte 0x21 gives
            // 0x09.
            if ((publicKeyToken != null) != (state != -1991502895 - baseKey + offset)) {
                for (int i = 0; i < length; i++) {
                    byte mask = publicKeyToken[7 & i];
                    mask = (byte)(mask << 3 | mask >> 5);
                    data[i] = (byte)(data[i] ^ mask);
                }
            }

            // check follows state. ASCII conversion and the decoded result are kept only when
            // check has the expected values.
            int check = state - 12;
            byte[] text;
            int textLength;
            if (!compressed) {
                text = data;
                textLength = length;
            } else {
                // Compressed data starts with the expanded length, bytes 2, 3, 0, 1 from low to
                // high. The compressed stream follows from offset 4.
                textLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                text = new byte[textLength];
                Decompress(data, 4, text);
            }

            // ASCII entries widen each byte to a char. Others go through Encoding.Unicode, which
            // reads UTF-16 little-endian, two bytes per char.
            if (asciiText && check == baseKey + 1994718511 - offset) {
                char[] chars = new char[textLength];
                for (int i = 0; i < textLength; i++)
                    chars[i] = (char)text[i];

                result = new string(chars);
            } else
                result = Encoding.Unicode.GetString(text, 0, text.Length);

            // The additions are done before << 5, so the whole sum is shifted.
            check += -1993110582 - baseKey + offset + (check & 3) << 5;
            // When check misses the expected value, result becomes a number formatted with a
            // one-character format string built from a constant.
            if (check != (-1988292653 ^ baseKey) - offset) {
                int garbled = length + id ^ (baseKey + 1992997629 ^ offset) ^ check & (-1990944186 ^ baseKey) - offset;
                result = garbled.ToString(new StringBuilder().Append((char)(byte)(-1993110621 - baseKey + offset)).ToString());
            }

            // Transient entries are neither interned nor cached, so each request decodes them
            // again.
            if (!transient) {
                result = string.Intern(result);
                // After a link, id is the linked id, so the string is cached under that id and not
                // the one passed in.
                cache.Set(id, result);

                // When the cache reaches a set count, the reader and keys are released, and a
                // later miss reopens the resource.
                if (cache.Count() == (-1990943997 ^ baseKey ^ offset)) {
                    reader.Close();
                    reader = null;
                    publicKeyToken = null;
                    sharedKey = null;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Open-addressing table from int keys to strings, with linear probing. A slot is empty when
    /// its Value is null, and entries are never removed.
    /// </summary>
    sealed class StringCache
    {
        struct Entry
        {
            public int Key;
            public string Value;
        }

        public StringCache()
        {
            entries = new Entry[16];
        }

        /// <summary>
        /// Size is the smallest power of two that is at least 16 and at least twice capacity:
        /// capacity 20 doubles to 40, then size grows 16, 32, 64. If shifting overflows to a
        /// negative size, size falls back to 16.
        /// </summary>
        public StringCache(int capacity)
        {
            int size = 16;
            capacity <<= 1;
            while (size < capacity && size > 0)
                size <<= 1;
            if (size < 0)
                size = 16;

            entries = new Entry[size];
        }

        public int Count()
        {
            return count;
        }

        /// <summary>
        /// Doubles the table and reinserts each entry at key &amp; (newSize-1), probing linearly.
        /// Keys are already unique, so no key comparison is needed. If the doubled size overflows,
        /// the table is left unchanged. count is recomputed from the entries reinserted.
        /// </summary>
        void Grow()
        {
            Entry[] old = entries;
            int oldSize = old.Length;
            int newSize = oldSize * 2;
            if (newSize <= 0)
                return;

            Entry[] grown = new Entry[newSize];
            int added = 0;

            for (int i = 0; i < oldSize; i++) {
                string value = old[i].Value;
                if (value != null) {
                    int key = old[i].Key;
                    int slot = key & newSize - 1;
                    while (true) {
                        if (grown[slot].Value == null) {
                            grown[slot].Value = value;
                            grown[slot].Key = key;
                            added++;
                            break;
                        }

                        if (++slot >= newSize)
                            slot = 0;
                    }
                }
            }

            entries = grown;
            count = added;
        }

        /// <summary>
        /// Probes from key &amp; (size-1) until the key matches or a slot is empty. The key is
        /// tested first, and an unused slot has Key 0, so Get(0) may stop there and return null,
        /// the same result as a miss.
        /// </summary>
        public string Get(int key)
        {
            Entry[] table = entries;
            int size = table.Length;
            int slot = key & size - 1;
            string value = null;

            while (true) {
                if (table[slot].Key == key) {
                    value = table[slot].Value;
                    break;
                }
                if (table[slot].Value == null)
                    break;

                if (++slot >= size)
                    slot = 0;
            }

            return value;
        }

        /// <summary>
        /// Overwrites the value of an existing key, or fills the first empty slot on the probe
        /// path. Only a new key raises count. A size-16 table grows when the ninth key is added,
        /// because count then exceeds 8.
        /// </summary>
        public void Set(int key, string value)
        {
            Entry[] table = entries;
            int size = table.Length;
            int limit = size >> 1;
            int slot = key & size - 1;

            while (true) {
                int existing = table[slot].Key;
                bool empty = table[slot].Value == null;
                if (existing == key || empty) {
                    table[slot].Value = value;
                    if (empty) {
                        table[slot].Key = key;
                        count++;
                        if (count > limit)
                            Grow();
                    }
                    break;
                }

                if (++slot >= size)
                    slot = 0;
            }
        }

        private Entry[] entries;

        private int count;
    }

    /// <summary>
    /// The values are distinct bits, combined with |= and tested against a mask in GetString.
    /// </summary>
    enum CallerKind
    {
        ReflectionCall = 4,

        NoCaller = 1,

        ForeignAssembly = 2,

        OwnAssembly = 16
    }

    private static StringCache cache;

    private static BlobReader reader;

    /// <summary>
    /// The one key for all entries when the header gives a length. It is null otherwise and after a
    /// release.
    /// </summary>
    private static byte[] sharedKey;

    /// <summary>
    /// Per-entry key length from the header, where -1 means each entry stores its own.
    /// </summary>
    private static short keyLength;

    /// <summary>
    /// Collects caller-check outcomes. Several branches in GetString compare it with fixed values.
    /// </summary>
    private static int state;

    private static byte[] publicKeyToken;

    /// <summary>
    /// Seed saved at the first open and reused for entry offsets and key unmixing.
    /// </summary>
    private static int streamSeed;

    /// <summary>
    /// Set by the static constructor, then read and zeroed when the reader is first opened.
    /// </summary>
    private static int callerSeed;

    private static CallerKind callerKind;
}
