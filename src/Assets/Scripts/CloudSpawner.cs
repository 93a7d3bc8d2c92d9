/*
 * Spawns randomly chosen cloud prefabs inside a box given by the _spawnBox transform, whose
 * localScale serves as the box's size, and tweens each cloud along Z until it is destroyed. Start
 * fills the box with an initial batch at random points. Update then adds one cloud per interval on
 * the box's minimum-Z face. A cloud's travel time grows with its X distance from the box centre.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts
{
    public class CloudSpawner : MonoBehaviour
    {
        [SerializeField] private GameObject[] _cloudPrefabs;
        [SerializeField] private Transform _spawnBox;
        [SerializeField] private int _initialCount;
        [SerializeField] private float _spawnInterval = 1f;
        [SerializeField] private float _minTime;
        [SerializeField] private float _maxTime;
        [SerializeField] private float _moveDist = 150;

        private float _timePassed;

        private void Start()
        {
            for (int i = 0; i < _initialCount; i++)
            {
                SpawnCloud(GetRandomPointInBox());
            }
        }

        private void SpawnCloud(Vector3 pos)
        {
            var prefab = _cloudPrefabs[Random.Range(0, _cloudPrefabs.Length)];
            var cloud = Instantiate(prefab, pos, Quaternion.identity);
            
            float scale = Random.Range(1f, 1.5f);
            cloud.transform.localScale = new Vector3(scale,scale,scale);

            var refPoint = GetRefPoint();

            var diffX = Mathf.Abs(refPoint.x - pos.x);

            // Duration grows linearly with the X offset from the centre: with min 10, max 20,
            // width 100 and diffX 25 it is 10 + 0.1 * 25 = 12.5. Points inside the box have diffX
            // of at most half the width.
            var moveDuration = _minTime + ((_maxTime - _minTime) / _spawnBox.localScale.x) * diffX;

            cloud.transform.DOLocalMoveZ(_moveDist, moveDuration)
                .OnComplete(() => { Destroy(cloud); });
        }

        private Vector3 GetRandomPointInBox()
        {
            var size = _spawnBox.localScale;

            var sizeY = size.y;
            var sizeZ = size.z;
            var sizeX = _spawnBox.localScale.x;

            // Gives centred offsets in [-size/2, size/2] on each axis, and the box's rotation is
            // ignored.
            var localPos = new Vector3(Random.Range(0, sizeX), Random.Range(0, sizeY), Random.Range(0, sizeZ)) -
                           new Vector3(sizeX / 2, sizeY / 2, sizeZ / 2);

            return localPos + _spawnBox.position;
        }

        private Vector3 GetNewCloudPos()
        {
            var pos = GetRandomPointInBox();
            pos.z = GetRefPoint().z;
            return pos;
        }

        private Vector3 GetRefPoint()
        {
            var sizeZ = _spawnBox.localScale.z;
            var refPoint = _spawnBox.position;
            refPoint.z -= sizeZ / 2;

            return refPoint;
        }

        void Update()
        {
            _timePassed += Time.deltaTime;

            if (_timePassed > _spawnInterval)
            {
                _timePassed -= _spawnInterval;
                SpawnCloud(GetNewCloudPos());
            }
        }
    }
}
