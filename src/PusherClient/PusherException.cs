/*
 * Carries a Pusher error code alongside the exception message.
 */
using System;

namespace PusherClient
{
	public class PusherException : Exception
	{
		public ErrorCodes PusherCode { get; }

		public PusherException(string message, ErrorCodes code)
			: base(message)
		{
			PusherCode = code;
		}
	}
}
