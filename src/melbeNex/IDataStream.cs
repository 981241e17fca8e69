/*
 * Reads primitive values while moving through nested class and array nodes, which are pushed and
 * popped by name, and reports whether it is reading.
 */
namespace melbeNex
{
	internal interface IDataStream {
		bool isReading();

		string getNodeName();

		void pushClass(string name);

		void pushArray(string name);

		void pop(string name);

		//读操作
		int getValueCount();
		int getNodeCount();

		int readInt();

		byte readByte(); 

		float readFloat();

		double readDouble();

		short readShort();

		long readLong();

		bool readBoolean();

		string readString();
	}
}
