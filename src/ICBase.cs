/*
 * Keeps an array of IfaceObj and reads, writes or zeroes their byte values by id. Id 0 always
 * means no object.
 */
using System;

namespace DalteLin
{
	class ICBase
	{
		protected IfaceObj[] ICObjects;

		// конструктор драйвера
		public ICBase(IfaceObj[] ICObjects)
		{
			this.ICObjects = ICObjects;
		}

		// чтение данных
		public byte[] get(byte id_object)
		{
			if (id_object == 0)
				return null;

			// Returns the bytes of the first object with a matching Id. An unknown id gives null,
			// just like id 0.
			foreach (IfaceObj iObj in this.ICObjects)
				if (iObj.Id == id_object)
					return iObj.AsBytes;
			return null;
		}

		// запись данных
		public void set(byte id_object, byte[] data)
		{
			if (id_object == 0 || data == null)
				return;

			// There is no break, so every object sharing the id gets the write.
			foreach (IfaceObj iObj in this.ICObjects)
				if (iObj.Id == id_object)
				{
					// The buffer is sized to the object's Len, so shorter data leaves a zero tail.
					// For example, 2 bytes into Len 4 gives the data followed by two zeros.
					var nData = new byte[iObj.Len];
					Array.Copy(data, nData, data.Length);
					iObj.Value = nData;
				}
		}

		// очистка параметров
		public void clear(byte id_object)
		{
			if (id_object == 0)
				return;

			foreach (IfaceObj iObj in this.ICObjects)
				if (iObj.Id == id_object)
				{
					// Replaces the value with a fresh zero-filled array of Len bytes.
					iObj.Value = new byte[iObj.Len];
				}
		}

		// чтение данных из flash
		public byte[] get_flash(byte id_object)
		{
			if (id_object == 0)
				return null;

			foreach (IfaceObj iObj in this.ICObjects)
				if (iObj.Id == id_object)
					return iObj.AsBytes;
			return null;
		}

		// универсальные методы
		public virtual byte[] get(byte id_object, int item)
		{
			return null;
		}

		// универсальные методы
		public virtual void set(byte id_object, byte[] data, int item)
		{
		}

	}
}
