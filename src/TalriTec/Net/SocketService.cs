/*
 * Connects a TCP socket and reads a framed stream. Each message is a four-byte length header
 * followed by that many payload bytes, and a zero header is a keep-alive. Receives run as a chain
 * of asynchronous callbacks: ReceivedAsyncCallback hands each buffer to ReadData, which assembles
 * payloads and dispatches complete ones. ReadData then continues on leftover bytes through
 * ReadFromHeader or starts the next receive with WaitForData. The first dispatched message raises
 * onConnect.
 */
using System;
using System.Net;
using System.Net.Sockets;
using TalriTec.Commands;
using TalriTec.Commands.Net;
using TalriTec.Managers;
using Interlace.Amf;
using UnityEngine;
using Net = TalriTec.Net;



namespace TalriTec.Net
{	
	public class SocketService : Service
	{

		Socket socket;
		IPEndPoint ip;
		/// <summary>
		/// Static, so one port setting is shared by every instance.
		/// </summary>
		public static int port;
		/// <summary>
		/// Per-receive state. buffer holds dataInBufferLegnth valid bytes, and data collects a
		/// payload of dataLength bytes, of which step are already copied. virgin means the buffer
		/// still starts with an unread header.
		/// </summary>
		public class RecieveStateObject
		{
			public const int BUFFER_SIZE = 2048;
			public byte[] buffer;
			public byte[] data;
			public int dataLength = -1;
			public int dataInBufferLegnth;
			public int step = 0;
			public bool virgin = true;
		}
		
		public class SendStateObject
		{
			public NetCommand command;
		}

		private AsyncCallback callback;
		private SocketError errorCodeRecieve;
		private SocketError errorCodeSend;
		public SocketService(CommandQueue queue) : base(queue) { }

		byte[] sizer = new byte[4];
		/// <summary>
		/// Stays true until the first message is dispatched; it decides whether onConnect fires and
		/// whether a receive error counts as a failed connection.
		/// </summary>
		bool virgin = true;
		
		public override void Connect()
		{
			try
			{
				if (connected == true)
				{
					//Already connected
					Logger.DumpError(new Exception("Second connection is not alowed!"));
					return;
				}
				// Set before the socket work so it also blocks a second Connect call; the catch
				// resets it if any step throws.
				connected = true;
				IPAddress[] hostAddr = Dns.GetHostAddresses(connectionURL);
			
				// Fetches the Unity socket policy for the first resolved address and port before
				// the socket is opened.
				Security.PrefetchSocketPolicy(hostAddr[0].ToString(), port);
			
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				socket.NoDelay = true;
			
				ip = new IPEndPoint(hostAddr[0], port);
				socket.Connect(ip);

				// Must be set before WaitForData, since every BeginReceive passes this callback.
				callback = new AsyncCallback(ReceivedAsyncCallback);
				WaitForData();

				EventModelUtils.OneSceneOnlyEventEnumBased<BasicEvents.UnityApplictionEventType, BasicEvents.UnityApplictionEvent, BasicEvents.UnityApplictionEventArgs>.GlobalSubscribe(OnApplicationQuit, BasicEvents.UnityApplictionEventType.ApplicationQuit);
			}
			catch (Exception exception)
			{
				Logger.DumpError(exception);
				connected = false;
				if (onFail != null)
				{
					onFail();
				}
			}
		}

		public override void ConnectAsync()
		{
			IPAddress[] hostAddr = Dns.GetHostAddresses(connectionURL);

			Security.PrefetchSocketPolicy(hostAddr[0].ToString(), port);

			socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;

			ip = new IPEndPoint(hostAddr[0], port);
			// BeginConnect returns at once, and the WaitForCmd queued below holds later queued
			// commands until SocketConnectAsyncCallback sets connected. Unlike Connect, DNS and
			// socket errors here are not caught and reach the caller.
			socket.BeginConnect(ip, new AsyncCallback(SocketConnectAsyncCallback), null);

			EventModelUtils.OneSceneOnlyEventEnumBased<BasicEvents.UnityApplictionEventType, BasicEvents.UnityApplictionEvent, BasicEvents.UnityApplictionEventArgs>.GlobalSubscribe(OnApplicationQuit, BasicEvents.UnityApplictionEventType.ApplicationQuit);
			//Add wait for protocol connection....
			queue.Add(new WaitForCmd(() => { return connected; }));
		}
		
		private void SocketConnectAsyncCallback(System.IAsyncResult result)
		{
			try
			{
				socket.EndConnect(result);
			
				callback = new AsyncCallback(ReceivedAsyncCallback);
			
				// connected must be true before the first receive completes, or
				// ReceivedAsyncCallback returns without reading; setting it also releases the
				// WaitForCmd queued by ConnectAsync.
				connected = true;
				WaitForData();
			}
			catch (Exception)
			{
				if (onFail != null)
				{
					onFail();
				}
			}
		}
		
		public override void CloseConnection()
		{
			base.CloseConnection();
			if (socket != null) socket.Close();
		}
		
		private void OnApplicationQuit(BasicEvents.UnityApplictionEventArgs args)
		{
			CloseConnection();
		}

		void SocketEventArg_Completed(object sender, SocketAsyncEventArgs e)
		{
			throw new Exception("Socket connection for Windows Phone is not ready yet!");
		}

		private void WaitForData()
		{
			WaitForData(new RecieveStateObject());
		}
		
		private void WaitForData(RecieveStateObject pack)
		{
			pack.buffer = new byte[RecieveStateObject.BUFFER_SIZE];

			socket.BeginReceive(pack.buffer, 0, RecieveStateObject.BUFFER_SIZE,SocketFlags.None, out errorCodeRecieve, callback, pack);
		}
		
		private int GetDataLength(byte[] data)
		{
			Array.Copy(data, 0, sizer, 0, 4);
			// The four bytes are reversed before BitConverter, so on a little-endian machine the
			// header is read as big-endian; e.g. bytes 00 00 01 00 give 256.
			Array.Reverse(sizer);
			return BitConverter.ToInt32(sizer, 0);
		}

		private void ReadFromHeader(byte[] buf, int size)
		{
			// Consumes consecutive zero headers as keep-alives, shifting the remaining bytes four
			// to the left each time.
			while (size >= 4 && GetDataLength(buf) == 0)
			{
				ServActivity();
				size -= 4;
				Array.Copy(buf, 4, buf, 0, size);
			}
			// A positive header starts a new state with virgin false, so ReadData copies the
			// payload from offset 4 of this same buffer.
			if (size >= 4 && GetDataLength(buf) > 0)
			{
				RecieveStateObject new_state_object = new RecieveStateObject();
				new_state_object.dataLength = GetDataLength(buf);
				new_state_object.virgin = false;
				new_state_object.dataInBufferLegnth = size;
				new_state_object.buffer = buf;
				ReadData(new_state_object);
			}
			else if (size > 0 && size < 4)
			{
				// Fewer than four bytes cannot hold a header. They are copied to the start of a
				// new buffer and the receive writes after them. virgin stays true, so
				// ReceivedAsyncCallback adds them to the received count; e.g. 2 leftover bytes
				// plus 100 received give dataInBufferLegnth 102 with the header at index 0.
				RecieveStateObject next = new RecieveStateObject();
				next.buffer = new byte[RecieveStateObject.BUFFER_SIZE];
				Array.Copy(buf, 0, next.buffer, 0, size);
				next.dataInBufferLegnth = size;
				socket.BeginReceive(next.buffer, size, RecieveStateObject.BUFFER_SIZE - size, SocketFlags.None, out errorCodeRecieve, callback, next);
			}
			else
			{
				WaitForData();
			}
		}

		private void ReadData(RecieveStateObject stateObject)
		{
			int offset;
			
		
			//Is new packet
			if (stateObject.step == 0)
			{
				// step 0 means a new packet: allocate the payload and skip the four header bytes
				// at the start of the buffer.
				stateObject.data = new byte[stateObject.dataLength];
				offset = 4;
			}
			else
			{
				offset = 0; 
			}


			// E.g. dataLength 10 and a 20-byte buffer at step 0: 0 + 20 - 4 = 16 >= 10, so 10
			// bytes are copied from offset 4 and 20 - 10 - 4 = 6 bytes of the next frame remain.
			// With dataLength 3000 and 2048 bytes, only 2044 are copied and step becomes 2044.
			bool read_all_data = stateObject.step + stateObject.dataInBufferLegnth - offset >= stateObject.dataLength;
			int reading_lentgh = stateObject.dataLength - stateObject.step;
			int written_buffer_length = read_all_data ? reading_lentgh : stateObject.dataInBufferLegnth - offset;

			if (written_buffer_length > 0)
			{
			
				Array.Copy(stateObject.buffer, offset, stateObject.data, stateObject.step, written_buffer_length);

				if (read_all_data)
				{
					DispatchRecievedData(stateObject);

					int new_data_size = stateObject.dataInBufferLegnth - reading_lentgh - offset;

					if (new_data_size > 0)
					{
						//Assing new_data_size part of buffer to new array
						byte[] buf = new byte[new_data_size];
						Array.Copy(stateObject.buffer, offset + reading_lentgh, buf, 0, new_data_size);
						
						//get data length from new data
						int data_length = new_data_size >= 4 ? GetDataLength(buf) : -1;

						//If data_length is correct we need to process new data right here because data already  in buffer, otherwise we will have to wait for the data_length
						if (data_length > 0)
						{
							RecieveStateObject new_state_object = new RecieveStateObject();
							new_state_object.dataLength = data_length;
							new_state_object.virgin = false;
							new_state_object.dataInBufferLegnth = new_data_size;
							new_state_object.buffer = buf;
							ReadData(new_state_object);
							return;
						}
						ReadFromHeader(buf, new_data_size);
						return;
					}
				}
				else //We have na info to read, or just not enough
				{
					// Reuses this state object, so the next receive continues at data[step] with
					// offset 0.
					stateObject.step += stateObject.dataInBufferLegnth - offset;
					WaitForData(stateObject);
					return;
				}

			}
			else
			{
				//Should not happen
				Logger.DumpError(new Exception("Something is wrong with socket logic..."));
				Logger.AddRecord("Something is wrong with socket logic...", stateObject, Logger.LoggerLevel.WARNING);
			}
			//If we are here - we pass through all the data
			WaitForData();
		}
		
		private void ReceivedAsyncCallback(IAsyncResult asyn)
		{
			try
			{
				// When connected is false no further receive is started, which ends the receive
				// chain.
				if (!connected)
				{
					//If you close connection, there is still an answer, that procesing need to be completed.
					//Anyway if connection is closed, it means that user don't need this data.
					return;
				}

				if (errorCodeRecieve != SocketError.Success)
				{
					Logger.AddRecord("Socket status:" + errorCodeRecieve);
				}
				RecieveStateObject stateObject = (RecieveStateObject)asyn.AsyncState;

				int received = socket.EndReceive(asyn);
				// Only a virgin state can carry bytes kept from before this receive (the
				// partial-header case); otherwise the buffer was replaced and the count starts at
				// zero.
				stateObject.dataInBufferLegnth = (stateObject.virgin ? stateObject.dataInBufferLegnth : 0) + received;

				if (received > 0)
				{
					if (stateObject.virgin)
					{
						stateObject.virgin = false;
						stateObject.dataLength = GetDataLength(stateObject.buffer);
						if (stateObject.dataLength == 0)//Its a keep alive message that protocol sends, so we skip it and go on with the rest of the data
						{
							ServActivity();
							Logger.AddRecord("Keep Alive");
							// Skips the keep-alive header and passes the rest to ReadFromHeader,
							// which handles more keep-alives, a full frame or a partial header.
							int rest_length = Math.Max(stateObject.dataInBufferLegnth - 4, 0);
							Array.Copy(stateObject.buffer, 4, stateObject.buffer, 0, rest_length);
							ReadFromHeader(stateObject.buffer, rest_length);
						}
						else
						{
							ReadData(stateObject);
						}

					}
					else
					{
						ReadData(stateObject);
					}
				}
				else
				{
					// Reading zero bytes means the remote side closed the stream.
					CloseConnection();
				}
			}
			catch (SocketException socketException)
			{
				Logger.AddRecord("ReceivedAsyncCallback: " + Exceptions.FullMessage(socketException), Logger.LoggerLevel.ERROR);
				OnSocketException(socketException);
			}
			catch (Exception exc)
			{
				Logger.AddRecord("ReceivedAsyncCallback", Logger.LoggerLevel.ERROR);
				Logger.DumpError(exc);
				// If no message has been dispatched yet, any error counts as a failed connection:
				// close and report onFail.
				if (virgin)
				{
					CloseConnection();
					if (onFail != null)
					{
						onFail();
					}
				}
			}
		}


		private void DispatchRecievedData(RecieveStateObject stateObject)
		{
			AmfArray obj = FileSystem.AssetFile.Parse(stateObject.data, false);
			Dispatch(obj);
			if (virgin)
			{
				virgin = false;
				if (onConnect != null)
				{
					onConnect();
				}
			}
		}
		
		public override void Send(byte[] data, TalriTec.Commands.Net.NetCommand command)
		{
			// Without a bound, connected socket the command is completed at once and nothing is
			// sent.
			if (socket.IsBound == false || !connected)
			{
				command.Complete();
				return;
			}

			SendStateObject obj = new SendStateObject();
			obj.command = command;
			
			socket.BeginSend(data, 0, data.Length, SocketFlags.None, out errorCodeSend, Sent, obj);
		}

		private void Sent(IAsyncResult asyn)
		{
			if (errorCodeSend != SocketError.Success)
			{
				Logger.AddRecord("Socket status:" + errorCodeSend);
			}
			try
			{
				socket.EndSend(asyn);
			}
			catch (Exception exc)
			{
				Logger.DumpError(exc);
			}

			SendStateObject obj = (SendStateObject)asyn.AsyncState;

			// Posts the command's Sent handler to Dispatcher.Current instead of calling it on the
			// socket callback thread; this happens even when EndSend threw.
			TalriTec.Threading.Dispatcher.Current.PostTask(obj.command.Sent);
		}

	}
	
}
