/*
 * Drives one slot reel made of sprite items that scroll downward and wrap inside a fixed window.
 * startSlot sets a fixed per-frame speed, and Update moves the items and swaps in random pressed
 * sprites. stop picks the final sprites and a per-frame deceleration, and slowDown applies it.
 * When the speed reaches zero, the reel goes idle, bounces up, calls the end callback and plays a
 * stop sound. Speed is in units per frame, so reel timing depends on frame rate.
 */
using DG.Tweening;
using UIFrameWork;
using UnityEngine;

namespace Widget
{
    public class SlotLine : MonoBehaviour
    {
        public delegate void TransformAction(Transform transform);

        enum SlotState
        {
            None,
            Running,
            SlowDown,
            Idle
        }

        public Transform[] slotItems;

        private SlotState _slotState = SlotState.None;
        private const float ITEM_HEIGHT = 200;
        private const float SLOW_DOWN_BACK_DISTANCE = 40;
        private const float _ajustDistance = 40;

        private float slotSpeed;
        private float slotSpeedDelta;
        private float slotOffset;

        private bool hasLineMoveBack;
        private System.Action _gameEnd;

        private float _lastLocalPositionY;

        // Start is called before the first frame update
        void Start()
        {
            foreach (var item in slotItems)
            {
                // Random.Range with ints excludes 5, so sprite indices are 1 to 4.
                item.GetComponent<UISprite>().spriteName =
                    GiftUtils.ResUtils.getSlotNormalByIndex(Random.Range(1, 5));
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (_slotState == SlotState.Running)
            {
                foreach (var item in slotItems)
                {
                    // The pressed sprite is re-rolled on every frame while running.
                    ChangeToPressedSprite(item);
                    ChangeSlotItemPosition(item, slotSpeed);
                }
            }
            else if (_slotState == SlotState.SlowDown)
            {
                slowDown();
            }

            // Only a reel whose name ends in "2" plays the rotation sound, so one reel makes the
            // sound for all of them.
            if (name.Substring(name.Length - 1, 1).Equals("2"))
            {
                // The sound plays each time item 2 has travelled one item height. At speed 60,
                // that is about every 4 frames.
                if (Mathf.Abs(_lastLocalPositionY - slotItems[2].localPosition.y) >= ITEM_HEIGHT)
                {
                    AudioController.Instance.SoundPlay("slots_rotation", 1f);
                    _lastLocalPositionY = slotItems[2].localPosition.y;
                }
            }
        }


        public void startSlot()
        {
            hasLineMoveBack = false;
            // 60 units per frame; hasLineMoveBack is reset so the end bounce can happen again.
            slotSpeed = 60;
            _slotState = SlotState.Running;
        }

        public void stop(int endIndex, System.Action gameEnd)
        {
            Debug.Log("endIndex = " + endIndex);
            _gameEnd = gameEnd;
            _slotState = SlotState.SlowDown;
            for (int i = 0; i < slotItems.Length; i++)
            {
                var item = slotItems[i];
                int index = endIndex;
                // Only item 2 shows the result endIndex; the other items get random faces.
                if (i != 2)
                {
                    index = Random.Range(1, 5);
                }

                item.GetComponent<UISprite>().spriteName = GiftUtils.ResUtils.getSlotNormalByIndex(index);
            }

            float localPositionY = slotItems[2].localPosition.y;
            Debug.Log("stop localPositionY = " + localPositionY);

            // Target stopping distance: item 2's y, plus one item height per item, plus 80. That
            // 80 includes the 40 that DoMoveBack later rises.
            float passedDistance = localPositionY + ITEM_HEIGHT * slotItems.Length + _ajustDistance +
                                   SLOW_DOWN_BACK_DISTANCE;

            // Deceleration per frame. With y = 0 and 4 items, the distance is 880 and delta is
            // 3600 / 1700 ≈ 2.12, so speed reaches zero on the 29th frame.
            slotSpeedDelta = (float)(System.Math.Pow(slotSpeed, 2) / (2 * passedDistance - slotSpeed));
        }

        private void slowDown()
        {
            slotSpeed -= slotSpeedDelta;
            // The frame on which speed drops to zero or below ends the spin. The items still move
            // once below, by 0.
            if (slotSpeed <= 0)
            {
                _slotState = SlotState.Idle;
                slotSpeed = 0;
                // hasLineMoveBack keeps the bounce to once per spin, until startSlot clears it.
                if (!hasLineMoveBack)
                {
                    DoMoveBack();
                    hasLineMoveBack = true;
                }

                _gameEnd?.Invoke();
                // Needs the object name to end in a digit. A reel named with a trailing 2 plays
                // "slots_stop3".
                AudioController.Instance.SoundPlay("slots_stop" + (int.Parse(name.Substring(name.Length - 1, 1)) + 1),
                    1f);
            }

            foreach (var item in slotItems)
            {
                ChangeSlotItemPosition(item, slotSpeed);
            }
        }

        private void ChangeSlotItemPosition(Transform slotItem, float offsetY)
        {
            // Items live in the window from -400 to 400. An item that would pass -400 re-enters
            // from the top, minus its overshoot.
            float range = 400;
            // Example: y = -380 and offset 60 give -440, which wraps to 400 - |(-400 + 60 + 380)|
            // = 360.
            slotItem.localPosition = new Vector3(slotItem.localPosition.x,
                slotItem.localPosition.y - offsetY <= -range
                    ? range - Mathf.Abs(-range + offsetY - slotItem.localPosition.y)
                    : slotItem.localPosition.y - offsetY
                , 0);
        }

        private void ChangeToPressedSprite(Transform slotItem)
        {
            var spriteWidget = slotItem.GetComponent<UISprite>();
            spriteWidget.spriteName = GiftUtils.ResUtils.getSlotPressedByIndex(Random.Range(1, 5));
        }

        private void DoMoveBack()
        {
            foreach (var VARIABLE in slotItems)
            {
                // Both targets are computed from the y at call time, so each item rises 20 and
                // then 40 units in two linear 0.1 s steps.
                Tweener t1 = VARIABLE.DOLocalMoveY(VARIABLE.localPosition.y + 20, 0.1f)
                    .SetEase(Ease.Linear);
                Tweener t2 = VARIABLE.DOLocalMoveY(VARIABLE.localPosition.y + 40, 0.1f).SetEase(Ease.Linear);
                DOTween.Sequence().Append(t1).Append(t2);
            }
        }
    }
}
