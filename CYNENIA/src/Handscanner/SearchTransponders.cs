/*
 * Finds ISO 15693 tags by sending slot-based inventory commands and recursing into every slot that
 * reports a collision with a longer mask. The first mask byte holds a value that grows by 4 per
 * level, and the mask slot values are packed as nibbles. Each tag found is added to a list, which
 * FoundTransponders returns after FindTransponders.
 */
using System;
using System.Collections;

using CYNENIA.IO;
using CYNENIA.RFID;

namespace CYNENIA.Handscanner {

	public partial class Reader {

		/// •<summary>
		/// Discover tranponders using Handscanner version ISO15693 implementation.
		/// </summary>
		private class SearchTransponders {

			/// •<summary>
			/// Artificial depth limit imposed to avoid infinite looping.
			/// </summary>
			private const int MAX_DEPTH = 3;

			/// •<summary>
			/// Reader we are working with.
			/// </summary>
			private Reader Rdr;

			/// •<summary>
			/// Temporary list used during discovery.
			/// </summary>
			private ArrayList tags;

			/// •<summary>
			/// Constructor.
			/// </summary>
            /// •<param name="reader">Reader.</param>
			public SearchTransponders(Reader reader) {
				Rdr = reader;
			}

			/// •<summary>
			/// Transponders found.
			/// </summary>
			public ArrayList FoundTransponders {
				get {
					return tags;
				}
			}

			/// •<summary>
			/// Run inventory.
			/// </summary>
			/// •<returns></returns>
			public bool FindTransponders() {
				// The list is reset, and the search starts from a one-byte mask whose first byte
				// is 0.
				tags = new ArrayList();
				byte[] mask = new byte[1];
				return AntiCollisionSelect(mask,0);
			}

			/// •<summary>
			/// Run ISO15693 anticollision on mask and recurse on each bit position
			/// where a collision was detected and build an ArrayList of transponder IDs detected.
			/// </summary>
			/// •<param name="MaskData">16 slot anticollision masks as bytes.</param>
			/// •<param name="Depth">Recursion depth, limited by MAX_DEPTH.</param>
			/// •<returns>True if MAX_DEPTH was not exceeded.</returns>
			private bool AntiCollisionSelect(byte[] MaskData,int Depth) {
				bool fError = true;
				try {
					// Calls at depths 0 to 3 query the reader; a call at depth 4 returns false,
					// which propagates upward through fError.
					if(Depth > MAX_DEPTH) {
						return false;
					}
					Depth++;
					CYNENIAPacket response = null;
					response = Rdr.ExecuteCommand(new CYNENIAPacket(0x04,0x01,0x0A,MaskData));
					byte[] responseData = response.Parameters;
					int i = 0;
					byte currentSlot = 0;
					while( i < responseData.Length ) {
						switch(responseData[i]) {
							case 0x00 : //Empty slot
								i++;
							break;
							case 0x01 : //Collision
								byte[] newMaskData;
								// Trace: {0} with a collision in slot 5 gives {4,0x05}; a
								// collision in slot 3 then gives {8,0x35}; a collision in slot 2
								// then gives {12,0x35,0x02}. When the first byte is a multiple of
								// 8, a new byte is appended; otherwise the slot goes into the high
								// nibble of the last byte.
								if(MaskData[0]%8 == 0) {
									newMaskData = new byte[MaskData.Length + 1];
								}
								else {
									newMaskData = new byte[MaskData.Length];
								}
								Array.Copy(MaskData,1,newMaskData,1,MaskData.Length - 1);
								newMaskData[0] = (byte)(MaskData[0] + 4);
								if(MaskData[0]%8 == 0) {
									newMaskData[newMaskData.Length-1] = currentSlot;
								}
								else {
									newMaskData[newMaskData.Length-1] += (byte)(currentSlot * 16);
								}
								if(!AntiCollisionSelect(newMaskData,Depth)) fError = false;
								i++;
								break;
							case 0x02 : //Device present
								byte[] id = new byte[8];
								// A device entry is 10 bytes long. The 8 identifier bytes start
								// two bytes in and are reversed before being stored.
								Array.Copy(responseData,i + 2,id,0,id.Length);
								Array.Reverse(id,0,8);
								tags.Add(new ISO15693Transponder(id));
								i += 10;
							    break;
							default :
								throw new ApplicationException("Invalid Anti-Collision Response");
						}
						currentSlot++;
					}
				}
				catch(Exception ex) {
					// Every failure, including those from nested calls and from ExecuteCommand, is
					// wrapped again at each level.
					throw new ApplicationException("Unexpected Exception",ex);
				}
				return fError;
			}
		}
	}
}
