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
	}

	public bool IsIntegrity {
		get {
			bool isIntegrity = true;
			for (int i = 0; i < dataSetFlag.Length; i++) {
				var dataSeted = dataSetFlag[i];
				isIntegrity &= dataSeted;
			}
			
			return isIntegrity;
		}
	}
	
	
	public bool SetDataPart(int index, float[] part){
		dataSetFlag[index] = true;
		// Parts are appended in arrival order, not placed by index, so parts that arrive out of
		// order end up out of place. A part sent twice is appended twice.
		float[] newData = new float[data.Length + part.Length];
		Array.Copy(data, 0, newData, 0, data.Length);
		Array.Copy(part, 0, newData, data.Length, part.Length);
		data = newData;
		
		return IsIntegrity;
	}
	
}
