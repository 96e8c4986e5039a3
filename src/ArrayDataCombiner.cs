using System;

/// <summary>
/// 数据合并器:
/// </summary>
public class ArrayDataCombiner
{
	private float[] data;
	/// <summary>
	/// 数据合并器:
	/// </summary>
	public float[] Data {
		get {
			return data;
		}
	}

	public int dataTotalLen;
	private bool[] dataSetFlag;
	private int[] partLen;
	public int dataArrayLen;
	/// <summary>
	/// dataLen is stored but never checked against what arrives; arrayLen sets how many parts are
	/// expected.
	/// </summary>
	public ArrayDataCombiner(int dataLen, int arrayLen){
		dataTotalLen = dataLen;
		dataArrayLen = arrayLen;
		data = new float[0];		
		dataSetFlag = new bool[arrayLen];
		partLen = new int[arrayLen];
	}

	public bool IsIntegrity {
		get {
			bool isIntegrity = true;
			for (int i = 0; i < dataSetFlag.Length; i++) {
				isIntegrity &= dataSetFlag[i];
			}
			
			return isIntegrity;
		}
	}
	
	
	public bool SetDataPart(int index, float[] part){
		dataSetFlag[index] = true;
		// A part is placed after the parts of lower index that have arrived, so parts that arrive
		// out of order still end up in index order. A part sent twice replaces itself.
		int at = 0;
		for (int i = 0; i < index; i++) {
			at += partLen[i];
		}
		int oldLen = partLen[index];
		partLen[index] = part.Length;
		float[] newData = new float[data.Length - oldLen + part.Length];
		Array.Copy(data, 0, newData, 0, at);
		Array.Copy(part, 0, newData, at, part.Length);
		Array.Copy(data, at + oldLen, newData, at + part.Length, data.Length - at - oldLen);
		data = newData;
		
		return IsIntegrity;
	}
	
}
