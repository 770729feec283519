/*
 * Runs the stage 1 cooking tutorial by placing an animated hand over the scene to show the next
 * step. _tutorialId counts the steps (1 tap the pizza, 2 tomato sauce, 3 pepperoni, 4 oven, 5 food
 * ready, 6 serve, 7 coin collect), and _stopAction holds the action that ends the current step.
 * Game start opens step 1; each action event that matches the step raises the count, hides the
 * hand and, when _continueAction is set, shows the gesture for _startAction. Drag gestures are
 * DOTween moves between two transforms whose completion plays the drop animation at the end point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UITutorial : MonoBehaviour
{
    public TutorialHand _tutorialHand;
    public Transform _startDragPos;
    public Transform _endDragPos;
    public TUTORIAL_GESTURE _gestures;
    public Animator _anim;
    /// <summary>
    /// Hand transform cached in Awake; every gesture moves it.
    /// </summary>
    public Transform _mt;
    float _t;
    public int _tutorialId;
    public bool _continueAction = false;
    /// <summary>
    /// Picks the customer and coin spot that the serve and collect steps point at: 1 uses the first
    /// pair, 2 the second.
    /// </summary>
    public int _tutRepeat = 0;

    public Transform _pizza;
    public Transform _tomatoSauce;
    public Transform _peperoni;
    public Transform _oven;
    public Transform _pizzaReady;
    public Transform _customer, _customer1, _customer2;
    public Transform _coinTap, _coinTap1, _coinTap2;
    public Sprite _imageTomatoSauce;
    public Sprite _imagePeperoni;
    public Sprite _imagePizzaRaw;
    public Sprite _imagePizzaReady;

    /// <summary>
    /// Chooses which gesture is shown once a step ends.
    /// </summary>
    public ACTION_TYPE _startAction;
    /// <summary>
    /// The action that must arrive to end the current step.
    /// </summary>
    public ACTION_TYPE _stopAction;

    float _longWait = 1f;
    float _shortWait = 0.01f;

    /// <summary>
    /// The running drag tween, kept so a new gesture can kill it before moving the hand.
    /// </summary>
    private Tweener tw;

    private void Awake()
    {
        _mt = _tutorialHand.transform;
        // The hand stays hidden until the tutorial opens on stage 1.
        _tutorialHand.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onUpdateActionEvent += EventManager_OnUpdateActionEvent;
    }

    void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onUpdateActionEvent -= EventManager_OnUpdateActionEvent;
    }

    private void EventManager_OnGameStartEvent()
    {
        _tutorialHand.gameObject.SetActive(false);

        // Only the first game start on stage 1 opens the tutorial, because _tutorialId is raised
        // to 1 here and the test fails afterwards.
        if (StageManager.Instance._curStage == 1 && _tutorialId == 0)
        {
            // Set to 1 just before the test, so the first round always uses the first customer and
            // coin spot.
            _tutRepeat = 1;
            if (_tutRepeat == 1)
            {
                _customer = _customer1;
                _coinTap = _coinTap1;
            }
            else {
                _customer = _customer2;
                _coinTap = _coinTap2;
            }
            _tutorialId++;

            _tutorialHand.RemoveImage();
            _tutorialHand.gameObject.SetActive(true);
            _stopAction = ACTION_TYPE.TAP_PIZZA;

            StartTapGesture(_pizza);
        }
    }

    private void EventManager_OnUpdateActionEvent(ACTION_TYPE action)
    {
        // Cleared on each event so a gesture appears only when a branch below asks for one.
        _continueAction = false;
        if (StageManager.Instance._curStage == 1)
        {

            Debug.Log("Update Action " + action.ToString());
            // These branches handle the expected action; each needs both the action and the step
            // count to match, so an action that arrives after its step has moved on changes
            // nothing here.
            if (_stopAction == action)
            {
                if (_stopAction == ACTION_TYPE.TAP_PIZZA && _tutorialId == 1)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.ADD_TOMATO_SAUCE;
                    _stopAction = ACTION_TYPE.ADD_TOMATO_SAUCE;
                    _continueAction = true;
                }
                else if (_stopAction == ACTION_TYPE.ADD_TOMATO_SAUCE && _tutorialId == 2)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.ADD_PEPPERONI;
                    _stopAction = ACTION_TYPE.ADD_PEPPERONI;
                    _continueAction = true;
                }
                else if (_stopAction == ACTION_TYPE.ADD_PEPPERONI && _tutorialId == 3)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.DRAG_TO_OVEN;
                    _stopAction = ACTION_TYPE.DRAG_TO_OVEN;
                    Debug.Log("End add peperoni start oven Action " + action.ToString());
                    _continueAction = true;
                }
                else if (_stopAction == ACTION_TYPE.ADD_TOMATO_SAUCE && _tutorialId == 3)
                {
                    // Reached when pepperoni came before sauce: step 3 is then still waiting for
                    // sauce, and finishing it moves straight to the oven drag.
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.DRAG_TO_OVEN;
                    _stopAction = ACTION_TYPE.DRAG_TO_OVEN;
                    Debug.Log("End add peperoni start oven Action " + action.ToString());
                    _continueAction = true;
                }
                else if (_stopAction == ACTION_TYPE.DRAG_TO_OVEN && _tutorialId == 4)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.FOOD_READY;
                    _stopAction = ACTION_TYPE.FOOD_READY;
                    // No gesture while baking; the hand stays hidden until FOOD_READY arrives at
                    // step 5.
                    _continueAction = false;
                }
                else if (_stopAction == ACTION_TYPE.FOOD_READY && _tutorialId == 5)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.FOOD_SERVED;
                    _stopAction = ACTION_TYPE.FOOD_SERVED;

                    Debug.Log("Food Ready " + action.ToString());
                    _continueAction = true;
                }
                else if (_stopAction == ACTION_TYPE.FOOD_SERVED && _tutorialId == 6)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.COIN_COLLECT;
                    _stopAction = ACTION_TYPE.COIN_COLLECT;
                    Debug.Log("collect coin " + action.ToString());
                    _continueAction = true;
                }
                else if (_stopAction == ACTION_TYPE.COIN_COLLECT && _tutorialId == 7)
                {
                    _tutorialId++;
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(false);
                    _startAction = ACTION_TYPE.TAP_PIZZA;
                    _stopAction = ACTION_TYPE.TAP_PIZZA;
                    _continueAction = false;
                    // If the first serve desk holds nothing, a new round starts at step 1 with the
                    // other customer: _tutRepeat goes 1, 2, then 3 wraps to 1. Otherwise the step
                    // is set to 1 with the hand hidden, so the next pizza tap resumes the sauce
                    // step without a tap prompt.
                    if (ServeDesk.Instance._serveDesks[0].childCount == 0)
                    {
                        _tutRepeat++;
                        if (_tutRepeat > 2)
                        {
                            _tutRepeat = 1;
                        }
                        if (_tutRepeat == 1)
                        {
                            _customer = _customer1;
                            _coinTap = _coinTap1;
                        }
                        else
                        {
                            _customer = _customer2;
                            _coinTap = _coinTap2;
                        }
                        // Resetting to 0 and then raising gives step 1, the same state a game
                        // start sets.
                        _tutorialId = 0;
                        _tutorialId++;

                        _tutorialHand.RemoveImage();
                        _tutorialHand.gameObject.SetActive(true);
                        _stopAction = ACTION_TYPE.TAP_PIZZA;

                        StartTapGesture(_pizza);
                    }
                    else
                    {
                        _tutorialId = 1;
                    }
                }
            }
            else if (_stopAction == ACTION_TYPE.ADD_TOMATO_SAUCE && action == ACTION_TYPE.ADD_PEPPERONI && _tutorialId == 2)
            {
                // Pepperoni added before sauce: the step moves to 3 but keeps waiting for sauce,
                // so the sauce drag is shown next.
                _tutorialId++;
                _tutorialHand.RemoveImage();
                _tutorialHand.gameObject.SetActive(false);
                _startAction = ACTION_TYPE.ADD_TOMATO_SAUCE;
                _stopAction = ACTION_TYPE.ADD_TOMATO_SAUCE;
                _continueAction = true;
            }
            else if (_stopAction == ACTION_TYPE.ADD_PEPPERONI && action == ACTION_TYPE.ADD_TOMATO_SAUCE && _tutorialId == 3)
            {
                // Sauce added as the second topping at step 3 moves on to the oven drag.
                _tutorialId++;
                _tutorialHand.RemoveImage();
                _tutorialHand.gameObject.SetActive(false);
                _startAction = ACTION_TYPE.DRAG_TO_OVEN;
                _stopAction = ACTION_TYPE.DRAG_TO_OVEN;
                Debug.Log("End add peperoni start oven Action " + action.ToString());
                _continueAction = true;

            }
            else if (_tutorialId == 2 || _tutorialId == 3)
            {
                // Putting the pizza in the oven before both toppings are on restarts the round
                // from the pizza tap.
                if (action == ACTION_TYPE.DRAG_TO_OVEN)
                {
                    _tutorialId = 0;
                    _tutorialId++;

                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(true);
                    _stopAction = ACTION_TYPE.TAP_PIZZA;

                    StartTapGesture(_pizza);
                }
            }

            // Shows the gesture for the step just set: sauce to pizza, pepperoni to pizza, pizza
            // to oven, ready pizza to the chosen customer, or a tap on the chosen coin spot.
            if (_continueAction)
            {
                if (_startAction == ACTION_TYPE.ADD_TOMATO_SAUCE)
                {
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(true);
                    _stopAction = ACTION_TYPE.ADD_TOMATO_SAUCE;
                    _tutorialHand.SetImage(_imageTomatoSauce);
                    StartDragGesture(_tomatoSauce, _pizza);
                }
                else if (_startAction == ACTION_TYPE.ADD_PEPPERONI)
                {
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(true);
                    _startAction = ACTION_TYPE.ADD_PEPPERONI;
                    _tutorialHand.SetImage(_imagePeperoni);
                    StartDragGesture(_peperoni, _pizza);
                }
                else if (_startAction == ACTION_TYPE.DRAG_TO_OVEN)
                {
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(true);
                    // _stopAction stays DRAG_TO_OVEN here, which is the action the step 4 branch
                    // waits for.
                    _startAction = ACTION_TYPE.FOOD_SERVED;
                    _tutorialHand.SetImage(_imagePizzaRaw);
                    StartDragGesture(_pizza, _oven);
                }
                else if (_startAction == ACTION_TYPE.FOOD_SERVED)
                {
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(true);
                    _startAction = ACTION_TYPE.FOOD_SERVED;
                    _stopAction = ACTION_TYPE.FOOD_SERVED;
                    _tutorialHand.SetImage(_imagePizzaReady);
                    StartDragGesture(_pizzaReady, _customer);
                }
                else if (_startAction == ACTION_TYPE.COIN_COLLECT)
                {
                    _tutorialHand.RemoveImage();
                    _tutorialHand.gameObject.SetActive(true);
                    _startAction = ACTION_TYPE.COIN_COLLECT;
                    _stopAction = ACTION_TYPE.COIN_COLLECT;
                    StartTapGesture(_coinTap);
                }
            }
        }
    }

    public void StartTapGesture(Transform target)
    {
        // Killing the running drag tween first keeps it from pulling the hand away from the tap
        // target.
        _anim.SetTrigger("SetTap");
        _gestures = TUTORIAL_GESTURE.TAP;
        if (tw != null)
        {
            tw.Kill();
        }
        _mt.position = target.position;
    }

    public void StartDragGesture(Transform target, Transform endTarget)
    {
        _gestures = TUTORIAL_GESTURE.TAP;
        _anim.SetTrigger("SetDrag");
        _mt.position = target.position;
        _startDragPos = target;
        _endDragPos = endTarget;

        if (tw != null)
        {
            tw.Kill();
        }
        
        // The hand starts on the first transform, waits one second, then moves to the end
        // transform over two seconds; on completion the drop animation plays there.
        tw = _mt.DOMove(_endDragPos.position, 2).SetDelay(1);
        tw.OnComplete(OnEndDrag);

    }

    /// <summary>
    /// Waits _longWait seconds, then moves the hand to the drag end over two seconds and plays the
    /// drop.
    /// </summary>
    IEnumerator PerformDrag()
    {
        yield return Yielders.Get(_longWait);
        _mt.DOMove(_endDragPos.position, 2).OnComplete(OnEndDrag);
    }

    public void OnEndDrag()
    {
        StartDropGesture(_endDragPos);
    }

    public void StartDropGesture(Transform pos)
    {
        _gestures = TUTORIAL_GESTURE.TAP;
        _anim.SetTrigger("SetEndDrag");
        // Snaps the hand onto the drop target so the drop animation plays exactly there.
        _mt.position = pos.position;
    }

}
