/*
 * Holds the decrypted bytes waiting to be read, a closed flag and a pending IOException. Each
 * method synchronizes on the instance. The buffer is an array that is replaced on every append or
 * consume by copying into a new array of the new size. A stored exception is thrown only once the
 * buffer is empty, so bytes that arrived before an error are still delivered.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.obrotro.sdk.security.sslsdk
{
    /**
        这个类是同步线程安全，用于UnencryptedInputStream。 
        @preconditions对这个类的调用必须是线程安全的。
    */
    public class UnencryptedInputStreamState
    {
        /// <summary>
        /// Starts empty and is never null, so size() is always defined.
        /// </summary>
        private sbyte[] inputData = new sbyte[0];
        
        private bool closed = false;

        private java.io.IOException ioException = null;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int putData(sbyte[] data)
        {
            // For example, with 3 bytes buffered and 2 arriving, a new 5-byte array is built with
            // the old bytes first and the new bytes after them.
            int length = data.Length + inputData.Length;
            
            sbyte[] newArray = new sbyte[length];
            
            Array.Copy(inputData, 0, newArray, 0, inputData.Length);
            Array.Copy(data, 0, newArray, inputData.Length, data.Length);
            
            inputData = newArray;
        
            return 0;
        }
            
        /**
            消耗给定的数据输入的释放槽，但不返回数据。 
            
            @param读取消耗的字节数 
        */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void consume(int read)
        {
            // read must be between 0 and size(). The remaining bytes are copied into a new,
            // shorter array starting at index read.
            int length = inputData.Length - read;
            
            sbyte[] newArray = new sbyte[length];
            
            Array.Copy(inputData, read, newArray, 0, newArray.Length);
            
            inputData = newArray;
        }
        
        /**
            @return输入数据的大小 
        */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int size()
        {
            return inputData.Length;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int readOneByte() 
        {
            checkIOException();
            
            int thebyte = -1;
            
            if (size() > 0) 
            {
                // The mask maps the signed byte into 0 to 255, so a stored -1 comes back as 255.
                // That keeps -1 free to mean that no byte is available.
                thebyte = 0xff & inputData[0];
                consume(1);
            }
            
            return thebyte;
        }
        
        /**
            从数据接收缓冲区中读数据 
            
            @param数据数据接收缓冲区 
            @偏移数据偏移到数据接收缓冲区开始读取 
            @length在数据偏移将要携带到数据接收缓冲区的字节数 
            
            @返回实际读取的字节数； 1流的使用
            */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int readByteArray(sbyte[] data, int offset, int length) 
        {
            checkIOException();
            
            // The request is clamped to what is buffered. For example, with 4 bytes buffered and
            // 10 requested, 4 are copied and 4 is returned.
            if (length > size()) 
            {
                length = size();
            }
            
            // Returns -1 only when the buffer is empty and the connection is closed. When the
            // buffer is empty but the connection is still open, the clamped length is 0 and the
            // method returns 0.
            if (size() == 0 && isConnectionClosed()) 
            {
                return -1;
            }
            
            Array.Copy(inputData, 0, data, offset, length); 
            
            consume(length);
            
            return length;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setConnectionClosed()
        {
            closed = true;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual bool isConnectionClosed()
        {
            return closed;
        }
        
        /**
            设置一个稍后抛出的IOException */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setIOException(java.io.IOException e)
        {
            ioException = e;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual java.io.IOException getIOException()
        {
            return ioException;
        }
        
        /**
            这是用于解决closeing缓冲数据流，防止流解密循环不能检测到关闭狀態和不阻碍read()命令。
        */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setAPIClose() 
        {
            // An exception that is already pending is thrown instead of being replaced, and the
            // buffer is left unchanged.
            if (ioException != null) 
            {
                throw ioException;
            }
            // Clearing the buffer makes checkIOException throw the new "closed" exception on the
            // very next read, because it only throws when nothing is buffered.
            inputData = new sbyte[0];
            ioException = new java.io.IOException("InputStream closed");
        }
        
        /**
            这个抛出异常。
        */
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void checkIOException() 
        {
            // The size test lets remaining buffered bytes be read before the stored exception is
            // raised.
            if (size() == 0 && ioException != null) 
            {
                throw ioException;
            }
        }
    }
}
