/*
 * Loads a file into memory as a byte array for firmware transfer. fileOpen reads the whole file
 * and parses a header from its first bytes when the name ends in ".br". It can then trim trailing
 * 0xFF bytes and pad the length to a multiple of 32. Each step replaces dataArray, and
 * messageStatus records the outcome or the exception text.
 */
using System;
using System.Collections.Generic;

using System.IO;



using BelriLin.Selmevia.Drone12.Protocol.Update;

namespace BelriLin.Selmevia.Drone12.Tools
{
    public class Binary
    {
        public const int SIZE_OF_HEADER = 32;

        /// <summary>
        /// Filled only for ".br" files; for other files it stays null after fileOpen.
        /// </summary>
        public Header header;
        public byte[] dataArray;

        public string fileName;
        public string fileNameShort;
        public string fileDirectory;

        /// <summary>
        /// Holds the last status text or exception message from fileOpen, for display.
        /// </summary>
        public string messageStatus;

        public Binary()
        {
            header = null;
            messageStatus = "";
            fileName = "";
            fileNameShort = "";
            fileDirectory = "";

            dataArray = null;
        }

        /// <summary>
        /// 지정한 파일을 바이너리 파일로 엽니다.
        /// </summary>
        /// <param name="newFileName">파일 경로 + 이름 문자열</param>
        public bool fileOpen(string newFileName, bool flagCutEmptyArea, bool flagFillBlockEnd)
        {
            fileName = newFileName;

            // The path is split on backslashes only, so "C:\fw\a.br" gives fileNameShort "a.br"
            // and fileDirectory "C:\fw\"; a path with no backslash leaves fileDirectory empty.
            string[] fileNameSplit = fileName.Split('\\');
            fileNameShort = fileNameSplit[fileNameSplit.Length - 1];
            fileDirectory = fileName.Substring(0, fileName.LastIndexOf(fileNameShort));

            // The last three characters are taken, so ".br" matches only a two-letter extension; a
            // name shorter than three characters throws here, before the try block.
            string fileNameExtension = fileName.Substring(fileName.Length - 3).ToLower();

            try // 스트림 생성
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        // 스트림 길이가 int.Max(약2기가)를 넘어가는 경우 파일이 너무 크다는 메시지를 남기고 읽지 않는다
                        if (stream.Length > int.MaxValue)
                        {
                            messageStatus = "파일이 너무 큽니다.";
                            return false;
                        }
                        else
                        {
                            dataArray = reader.ReadBytes((int)stream.Length);
                        }
                        // 리더 스트림 close
                        reader.Close();
                    }
                    // 읽기 스트림 close
                    stream.Close();
                }

                switch (fileNameExtension)
                {
                    case ".br":
                        // The header bytes are copied out but also stay at the start of dataArray,
                        // so trimming, padding and the later transfer all include them. A file
                        // shorter than Header.size throws in ConstrainedCopy and lands in the
                        // catch, with dataArray already holding the bytes that were read.
                        byte[] tempHeader = new byte[Header.size];
                        Array.ConstrainedCopy(dataArray, 0, tempHeader, 0, Header.size);
                        header = Header.parse(tempHeader);
                        break;
                }

                // 공백 길이를 잘라준다.
                if (flagCutEmptyArea)
                {
                    // Trimming runs before padding, so the padding is worked out on the trimmed
                    // length.
                    cutEmptyArea();
                }
                if (flagFillBlockEnd)
                {
                    fillBlockEnd();
                }

                messageStatus = "파일을 열었습니다.";


                return true;

            }
            catch (Exception e)
            {
                // Any failure returns false with the exception text here; fields set before the
                // failure keep their values.
                messageStatus = e.Message;
            }

            return false;
        }



        /// <summary>
        /// 로드한 파일이 공백인지 체크하는 함수
        /// </summary>
        /// <returns>데이터가 없거나 로드된 파일이 없으면 true</returns>
        public bool isEmpty()
        {
            if (dataArray == null || dataArray.Length == 0)
                return true;

            return false;
        }

        /// <summary>
        /// dataArray의 길이가 32의 배수가 되도록  0xff로 패딩한다
        /// </summary>
        private void fillBlockEnd()
        {
            // A null or empty array is left as it is.
            if (isEmpty())
                return;

            List<byte> list = new List<byte>();
            list.AddRange(dataArray);

            int blockSize = 32;
            // Example: 100 bytes give a remainder of 4, so 28 bytes of 0xFF are added and the
            // length becomes 128; a length that is already a multiple of 32 is left alone.
            int remainder = dataArray.Length % blockSize;

            if (remainder != 0)
            {
                for (int i=remainder;i<blockSize;i++)
                {
                    list.Add(0xff);
                }
            }

            dataArray = list.ToArray();
        }

        /// <summary>
        /// 펌웨어 바이너리 끝에 0xff로 이루어진 비어 있는 영역을 잘라낸다
        /// </summary>
        private void cutEmptyArea()
        {
            if (isEmpty())
                return;

            // The scan runs backward from the last byte and stops at the first byte that is not
            // 0xFF.
            int index = dataArray.Length - 1;

            // 인덱스가 마지막까지 0xff일 경우 지워줄 인덱스를 찾아준다.
            for (; index > 0; index--)
            {
                // Example: a 10-byte array ending in 0x12, 0xFF, 0xFF stops at index 7 and keeps 8
                // bytes. Because the loop stops at index 0, an array made only of 0xFF bytes keeps
                // its first byte.
                if (dataArray[index] != 0xFF)
                {
                    break;
                }
            }

            // 파이널 길이
            byte[] buf = new byte[index + 1];
            Array.ConstrainedCopy(dataArray, 0, buf, 0, index + 1);

            dataArray = buf;
        }
    }
}
