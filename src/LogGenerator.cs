/*
 * Spawns log prefabs at a fixed x, one every 0.15 seconds, at heights drawn without repeats from a
 * pool of five rows. Update rebuilds two five-row bands, the second 20 units above the first, and
 * shifts both by an offset that grows by 16 each time PlayerController sets the static isPlus
 * flag. LogGen draws from the pool and, once the pool is empty, refills it from the band it was
 * passed. Each log's x scale is a random entry of logLengths.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogGenerator : MonoBehaviour
{
    private List<float> unusedYPositions = new List<float>();// 사용되지 않은 Y 자리 목록

    [SerializeField] GameObject LogPrefab;

    [SerializeField] float spawnTime;

    [SerializeField] float logSpawnAtXaxis;

    [SerializeField] float[] logLengths;

    public float plusYPositions;

    private float[] fixedYPositions;
    private float[] fixedYPositions2;

    void Start()
    {
        plusYPositions = 0.0f;
        // The pool starts with these base rows. Update replaces this array every frame, so these
        // rows only serve the first five spawns.
        fixedYPositions = new float[] { 0.0f, 4.0f, 8.0f, 12.0f, 16.0f };

        // 초기에 사용 가능한 Y 자리를 설정
        unusedYPositions.AddRange(fixedYPositions);

        // 무작위로 Y 자리 순서를 섞음
        ShuffleList(unusedYPositions);

    }


    // Update is called once per frame
    void Update()
    {
                // The bands are rebuilt every frame so they follow plusYPositions. For example, at
                // offset 32 the first band is 32 to 48 and the second 52 to 68, in steps of 4.
                fixedYPositions = new float[] { (0.0f+plusYPositions), (4.0f+plusYPositions), (8.0f+plusYPositions), (12.0f+plusYPositions), (16.0f+plusYPositions) };
        fixedYPositions2 = new float[] { (0.0f + plusYPositions + 20.0f), (4.0f + plusYPositions + 20.0f), (8.0f + plusYPositions + 20.0f), (12.0f + plusYPositions + 20.0f), (16.0f + plusYPositions + 20.0f) };

        // The flag is read after the bands are built, so a new offset takes effect next frame.
        // Clearing the flag makes each raise count once, and LogGeneratorRight watches its own
        // isPlus2.
        if (PlayerController.isPlus)
        {
            plusYPositions = plusYPositions + 16.0f;
            PlayerController.isPlus = false;
        }

        LogGen(fixedYPositions);
        LogGen(fixedYPositions2);

    }

    public void LogGen(float[] yposition)
    {
        // 로그 위치랑 통나무 길이 생성 코드
        spawnTime += Time.deltaTime;
        // spawnTime is shared by both LogGen calls in a frame, so a single timer paces spawns
        // across both bands together.
        if (spawnTime >= .15f)
        {
            float logLength = logLengths[Random.Range(0, logLengths.Length)];

            if (unusedYPositions.Count > 0)
            {
                float yPos = GetAndRemoveRandomUnusedY();
                Vector3 logSpawnLocaton = new Vector3(logSpawnAtXaxis, yPos, 0);
                GameObject logObject = Instantiate(LogPrefab, logSpawnLocaton, Quaternion.identity);
                logObject.transform.localScale = new Vector3(logLength, 1, 1);
                spawnTime = 0;
            }
            else
            {
                // A refill spawns nothing and leaves spawnTime past the threshold, so the next
                // call spawns at once. Which band refills depends on which call found the pool
                // empty.
                unusedYPositions.Clear();
                unusedYPositions.AddRange(yposition);
                ShuffleList(unusedYPositions);
            }
        }
    }

    float GetAndRemoveRandomUnusedY()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count -
        // 1. Removing the value limits each row to one log per pool cycle.
        int randomIndex = Random.Range(0, unusedYPositions.Count);
        float result = unusedYPositions[randomIndex];
        unusedYPositions.RemoveAt(randomIndex);
        return result;
    }

    // 목록 안에 숫자의 순서를 섞는 메서드
    void ShuffleList<T>(List<T> list)
    {
        // This is a Fisher-Yates shuffle: it walks count down from the end and swaps each slot
        // with a random slot at or below it. A list of zero or one item is left unchanged.
        int count = list.Count;
        while (count > 1)
        {
            count--;
            int randomIndex = Random.Range(0, count + 1);
            T value = list[randomIndex];
            list[randomIndex] = list[count];
            list[count] = value;
        }
    }

}
