using UnityEngine;
using System.Collections.Generic;

public class GFRandom : MonoBehaviour
{
    public static float value{
        get {return Random.value; }
    }

    // random between [a,b] inclusive
    public static int RangeClose(int a, int b)
    {
        return Random.Range(a, b+1);
    }

    // random between [a,b] inclusive
    public static float RangeClose(float a, float b)
    {
        // Unity's float Range includes both ends.
        return Random.Range(a, b);
    }

    // random between [0,1] inclusive
    public static float RangeClose()
    {
        return Random.value;
    }

    // random between [a,b) open
    public static int RangeOpen(int a, int b)
    {
        return Random.Range(a, b);
    }

    // random between [a,b) open
    public static float RangeOpen(float a, float b)
    {
        // Scaling by 0.99999 keeps b out of reach, since Random.value can return 1.
        return a + Random.value * 0.99999f * (b - a);
    }

    // range [0,1) open
    public static float RangeOpen()
    {
        return Random.value * 0.99999f;
    }

    public static float Angle()
    {
        return GFRandom.RangeOpen(0.0f, 360.0f);
    }

    // 1.0f chance = 100% chance
    public static bool Chance(float chance)
    {
        // With 0 the result is always false. With 1 it is always true, since RangeOpen stays below
        // 1.
        return ( GFRandom.RangeOpen() < chance);
    }

    // randomize array in-place
    public static void Shuffle<T>(T[] list)
    {
        int len = list.Length;
        for(int i=0; i<len; i++){
            T tmp = list[i];
            int randindex = Random.Range(i, len);
            list[i] = list[randindex];
            list[randindex] = tmp;
        }
    }

    // randomize list in-place
    public static void Shuffle<T>(List<T> list)
    {
        int len = list.Count;
        for(int i=0; i<len; i++){
            T tmp = list[i];
            int randindex = Random.Range(i, len);
            list[i] = list[randindex];
            list[randindex] = tmp;
        }
    }
}

[System.Serializable]
public class RangeInt
{
    public int min;
    public int max;

    public RangeInt(int _min, int _max){
        min = _min;
        max = _max;
    }

    public int GetLength()
    {
        return max - min;
    }

    // given an integer in the range, returns a normalized input value (0-1) 
		public float GetFactor(int value)
		{
			// Divides by zero when min equals max.
			return (float)(value - min) / (float)(max - min);
		}

		// given an integer in the range, returns a normalized input value (clamped from 0-1) 
		public float GetClampFactor(int value)
		{
			return Mathf.Clamp01( (float)(value - min) / (float)(max - min) );
		}

	  // given a value in this range, returns a value in the other range
		public float TransferValue(int value, RangeFloat range)
		{
			float factor = GetFactor(value);
			return Mathf.Lerp(range.min, range.max, factor);
		}

	  // given a value in this range, returns a value in the other range
		public float TransferClampValue(int value, RangeFloat range)
		{
			float factor = GetClampFactor(value);
			return Mathf.Lerp(range.min, range.max, factor);
		}

		public int RandomClose()
		{
			// Unity's int Range excludes max, so +1 makes max reachable.
			return Random.Range(min, max+1);
		}

		public int RandomOpen()
		{
			return Random.Range(min, max);
		}
}


[System.Serializable]
public class RangeFloat
{
	public float min;
	public float max;

	public RangeFloat(float _min, float _max){
		min = _min;
		max = _max;
	}

	public float GetLength()
	{
		return max - min;
	}

	// given an integer in the range, returns a normalized input value (0-1) 
	public float GetFactor(int value)
	{
		return (value - min) / (max - min);
	}

	// given an integer in the range, returns a normalized input value (clamped from 0-1) 
	public float GetClampFactor(int value)
	{
    return Mathf.Clamp01( (value - min) / (max - min) );
	}

  // given a value in this range, returns a value in the other range
	public float TransferValue(int value, RangeFloat range)
	{
		float factor = GetFactor(value);
		return Mathf.Lerp(range.min, range.max, factor);
	}

  // given a value in this range, returns a value in the other range
	public float TransferClampValue(int value, RangeFloat range)
	{
		float factor = GetClampFactor(value);
		return Mathf.Lerp(range.min, range.max, factor);
	}

	public float RandomClose()
	{
		return Random.Range(min, max);
	}

	public float RandomOpen()
	{
		return min + Random.value * 0.99999f * (max - min);
	}
}

// independent integer#, ** outside a data structure. Mainly used as editor assignment.
[System.Serializable]
public class RandomInt {
	public int min;
	public int max;

    [System.NonSerialized]
    public int value;

	public RandomInt(int _min, int _max){
		min = _min;
		max = _max;
	}

	public int Value()
	{
    	// Caches the roll in value, which is not serialised and holds 0 until Value or Init runs.
    	value = Random.Range(min, max+1);
		return value;
	}
	
	public void Init(){ Value(); }
}

// independent float#, ** outside a data structure. Mainly used as editor assignment.
[System.Serializable]
public class RandomFloat {
	public float min;
	public float max;

    [System.NonSerialized]
    public float value;

	public RandomFloat(float _min, float _max){
		min = _min;
		max = _max;
	}

	public float Value()
	{
    	value = Random.Range(min, max);
		return value;
	}
	
	public void Init(){ Value(); }
}

[System.Serializable]
public class RandomWeightValuesList
{
    /// <summary>
    /// x is the value and y its weight. Weights need not sum to 1.
    /// </summary>
    public Vector2[] m_values;

    float m_chanceSum;
    private List<int> m_sorted;

    /// <summary>
    /// Must run before GetValue after m_values changes; it rebuilds the sum and the order.
    /// </summary>
    public void Init()
    {
        m_chanceSum = 0.0f;
        m_sorted = new List<int>(m_values.Length);
        for(int i=0; i<m_values.Length; i++)
        {
            m_sorted.Add(i);
            m_chanceSum += m_values[i].y;
        }
        // Orders indices from least to most weight.
        m_sorted.Sort((a,b) => (m_values[a].y < m_values[b].y)?-1:1 );
    }

    public bool HasValues()
    {
        return m_values.Length > 0;
    }

    public float GetValue()
    {
        // Walks the cumulative weights. Weights (1,3) pick the first value for rolls below 1 and
        // the second for rolls from 1 to 4.
        float random = GFRandom.RangeOpen(0.0f, m_chanceSum);
        for(int i=0; i<m_sorted.Count; i++)
        {
            int index = m_sorted[i]; // index with order of least chance

            if(random < m_values[index].y)
                return m_values[index].x;
            random -= m_values[index].y;
        }

        Debug.LogError("why?");
        // Reached only through rounding; it throws if m_values is empty.
        return m_values[0].x;
    }

    public int GetIntegerValue()
    {
        float random = GFRandom.RangeOpen(0.0f, m_chanceSum);
        for(int i=0; i<m_sorted.Count; i++)
        {
            int index = m_sorted[i]; // index with order of least chance
            if(random < m_values[index].y)
                return Mathf.RoundToInt(m_values[index].x);
            random -= m_values[index].y;
        }

        Debug.LogError("why?");
        return Mathf.RoundToInt(m_values[0].x);
    }

    public float GetChanceOfValue(float v)
    {
        for(int i=0; i<m_values.Length; i++)
        {
            // Exact float equality, so only stored values match.
            if(m_values[i].x == v) return m_values[i].y;
        }
        return 0.0f;
    }

    public float GetChanceOfValue(int v)
    {
        for(int i=0; i<m_values.Length; i++)
        {
            if(Mathf.RoundToInt(m_values[i].x) == v) return m_values[i].y;
        }
        return 0.0f;
    }
}

// does probability interpolation with a value given a range and chances
[System.Serializable]
public class RandomRangedChances
{
    public Vector2 m_range;
    public Vector2 m_chances;

    // returns the chance of a value, given a range and chances
    public float GetChance(int value)
    {
        // Value is clamped to m_range, then the chance is lerped across m_chances.
        float percentage = GFMath.GetClampedFactorOfValueInRange(value, m_range.x, m_range.y);
        return Mathf.Lerp(m_chances.x, m_chances.y, percentage);
    }

    public bool Chance(int value)
    {
        float percentage = GFMath.GetClampedFactorOfValueInRange(value, m_range.x, m_range.y);
        float chance = Mathf.Lerp(m_chances.x, m_chances.y, percentage);
        return GFRandom.Chance(chance);
    }

    public bool Chance(float value)
    {
        float percentage = GFMath.GetClampedFactorOfValueInRange(value, m_range.x, m_range.y);
        float chance = Mathf.Lerp(m_chances.x, m_chances.y, percentage);
        return GFRandom.Chance(chance);
    }
}
