/*
 * Describes an instrument model's capabilities, serialized through its data contract, and forwards
 * Write, Read and Query to its Comm channel. InstrumentReader and InstrumentWriter consult these
 * flags to choose command formats, quoting and waits. Comm is not a data member, so after
 * deserialization it must be assigned before any forwarding call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CurveHandler.PCL {

	[DataContract]
	public class Instrument : IDisposable{
		[DataMember]
		public string ModelNum { get; set; }
		[DataMember]
		public bool ExpSupported { get; set; }
		[DataMember]
		public bool SerialSupported { get; set; }
		[DataMember]
		public bool GPIBSupported { get; set; }
		[DataMember]
		public bool TcpSupported { get; set; }
		[DataMember]
		public List<int> SupportedBauds { get; set; }
		[DataMember]
		public int FirstStandardCurveLoc { get; set; }
		[DataMember]
		public int LastStandardCurveLoc { get; set; }
		[DataMember]
		public int FirstUserCurveLoc { get; set; }
		[DataMember]
		public int LastUserCurveLoc { get; set; }
		[DataMember]
		public bool SplineSupported { get; set; }
		[DataMember]
		public bool QuotedStringsSupported { get; set; }
		[DataMember]
		public bool OPCSupported { get; set; }

		public ICommunicator Comm { get; set; }

		/// <summary>
		/// Exact, case-sensitive match on the model string; throws if ModelNum is null.
		/// </summary>
		public bool Is340() {
			return ModelNum.Equals("340");
		}

        public void Write(string command) {
			Comm.Write(command);
		}

		public string Read() {
			return Comm.Read();
		}

		public string Query(string command) {
			return Comm.Query(command);
		}

        #region IDisposable

        public void Dispose() {
			Comm?.Dispose();
		}
		#endregion
	}
}
