// Part of the game server stand-in: one game room of five seats and the hands played in it, in the
// order the client's InGameManager handlers expect (StartSutdaGame, OpenCard, StartBetting, Betting,
// AddedCard, StartSelectGenealogy, OpenCardAll, EndSutdaGame, the rematch). Each room keeps one
// timer for its next step; the timer takes Gate before it acts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// The rooms' time limits (sent to the clients) and pauses, in seconds. Tests shorten them.
    /// </summary>
    public class RoomTimes
    {
        // The time limits the clients show for each choice.
        public float OpenCard = 10f;
        public float Betting = 10f;
        public float SelectGenealogy = 10f;
        public float Rematch = 10f;
        // How long past a limit the server waits before it chooses for a silent seat; the client's
        // own timer goes first.
        public double Grace = 2;
        // Before the bot acts.
        public double Bot = 1;
        // From two seats being ready to the first deal.
        public double Start = 3;
        // For a deal's animation, before the first-card timer starts or the next betting round.
        public double Deal = 2;
        // Between two steps of a hand.
        public double Step = 2;
        // For each hand shown at the showdown, before the result.
        public double Reveal = 2;
        // From the result to the next hand; the client clears its table 5 seconds after the result.
        public double NextHand = 7;
    }

    /// <summary>
    /// One seat: a signed-in player, or the bot (no account and no session).
    /// </summary>
    public class Seat
    {
        public Room Room;
        public PlayerPosition Pos;
        public Account Account;
        public Session Session;
        public string BotName;
        public int BotIllust;
        long botGold;

        // Ready: sent ReadyForGame (the bot is ready at once). Informed: was sent RoomInfo, and with
        // it the seats in Known.
        public bool Ready;
        public bool Informed;
        public HashSet<Seat> Known = new HashSet<Seat>();

        // Asked to leave or to move during a hand (a seat whose connection ended leaves when the
        // hand is over); the room and mode a move goes to.
        public bool Leaving;
        public bool Moving;
        public RoomKind MoveKind;
        public GameMode MoveMode;

        // The hand: dealt into it, folded, the cards (the opened one has isOpened), the cards chosen
        // for the showdown, gold put in this hand and in this betting round.
        public bool InHand;
        public bool Dead;
        public bool Picked;
        public bool Acted;
        public bool Offered;
        public List<Card> Cards = new List<Card>();
        public List<Card> Choice;
        public long Put;
        public long RoundBet;

        public bool IsBot
        {
            get { return Account == null; }
        }

        // The bot and a player whose connection has ended choose at once.
        public bool Auto
        {
            get { return Account == null || Session == null; }
        }

        public bool Live
        {
            get { return InHand && !Dead; }
        }

        public string Nickname
        {
            get { return IsBot ? BotName : Account.Nickname; }
        }

        // A player's gold is the account's.
        public long Gold
        {
            get { return IsBot ? botGold : Account.Gold; }
            set
            {
                if (IsBot)
                {
                    botGold = value;
                }
                else
                {
                    Account.AddGold(value - Account.Gold);
                }
            }
        }

        public PlayerInfo Info()
        {
            return new PlayerInfo
            {
                poType = IsBot ? PortraitType.ILLUST : Account.PoType,
                illustNum = IsBot ? BotIllust : Account.IllustNum,
                picURL = IsBot ? string.Empty : Account.PicURL,
                nickname = Nickname,
                gold = Gold,
                isPlaying = InHand,
                isDead = InHand && Dead,
                isAllIn = Live && Gold == 0,
            };
        }
    }

    public class Room
    {
        static readonly string[] BotNames = { "철수", "영희", "민수", "지영", "현우" };

        public readonly int Id;
        public readonly RoomKind Kind;
        public readonly GameMode Mode;
        // The ante each hand and the gold a player needs to come in, as the client's tables say.
        public readonly long Stake;
        public readonly long Need;
        public readonly List<Seat> Seats = new List<Seat>();

        // READY: no hand; START: a hand is about to be dealt; END: the pause after a hand. The others
        // are the steps of a hand.
        public GameState State = GameState.READY;
        public long Pot;
        public PlayerPosition FirstPos = PlayerPosition.POS1;
        public RematchState Rematch = RematchState.NONE;

        readonly Server server;
        Timer timer;
        List<Card> deck;
        int dealt;
        Dictionary<GameEventKind, int> events = new Dictionary<GameEventKind, int>();
        long currentBet;
        Seat actor;
        bool isRematch;
        long half;

        public Room(Server server, int id, RoomKind kind, GameMode mode)
        {
            this.server = server;
            Id = id;
            Kind = kind;
            Mode = mode;
            Stake = Utility.GetRoomMoneyByRoomKind(kind, mode);
            Need = Utility.GetNeedRoomMoneyByRoomKind(kind, mode);
        }

        bool Playing
        {
            get { return State != GameState.READY && State != GameState.START && State != GameState.END; }
        }

        // A hand of this mode ends with this many cards: three, or six in Godori.
        int FinalCount
        {
            get { return Mode == GameMode.GODORI ? 6 : 3; }
        }

        long BotGold
        {
            get { return Math.Max(Need, Stake * 100); }
        }

        List<Seat> Live
        {
            get { return Seats.Where(s => s.Live).OrderBy(s => s.Pos).ToList(); }
        }

        // The seats in turn order, pos first.
        IEnumerable<Seat> From(PlayerPosition pos)
        {
            return Seats.OrderBy(s => ((int)s.Pos - (int)pos + 5) % 5);
        }

        #region Seats
        /// <summary>
        /// Seats the player at the lowest free position, tells the ready seats, and gives a player
        /// who sits alone a bot.
        /// </summary>
        public Seat Join(Account account, Session session)
        {
            Seat seat = new Seat { Room = this, Pos = FreePos(), Account = account, Session = session };
            Seats.Add(seat);
            account.RoomId = Id;
            Announce(seat);
            EnsureBot();
            return seat;
        }

        /// <summary>
        /// Takes the seat out at once and tells the room (the seat too when tellSeat); the room closes
        /// when no player is left.
        /// </summary>
        public void Remove(Seat seat, bool tellSeat)
        {
            LeaveRoomResponse response = new LeaveRoomResponse { result = OperationResult.SUCCESS, pos = seat.Pos };
            Broadcast(OperationCode.LeaveRoom, LeaveRoomResponseParameters.GetParameters(response), tellSeat ? null : seat);
            Seats.Remove(seat);
            if (seat.Account != null)
            {
                seat.Account.RoomId = 0;
            }
            if (!Seats.Any(s => !s.IsBot))
            {
                Close();
                return;
            }
            EnsureBot();
            if (State == GameState.READY)
            {
                TryStart(server.Times.Start);
            }
        }

        PlayerPosition FreePos()
        {
            PlayerPosition pos = PlayerPosition.POS1;
            while (Seats.Any(s => s.Pos == pos))
            {
                pos++;
            }
            return pos;
        }

        void EnsureBot()
        {
            if (Seats.Count(s => !s.IsBot) != 1 || Seats.Any(s => s.IsBot) || Seats.Count >= 5)
            {
                return;
            }
            PlayerPosition pos = FreePos();
            Seat bot = new Seat { Room = this, Pos = pos, Ready = true, BotIllust = 1 + (int)pos % 2 };
            bot.BotName = BotNames.First(n => !Seats.Any(s => s.Nickname == n));
            bot.Gold = BotGold;
            Seats.Add(bot);
            Announce(bot);
        }

        // JoinPlayerInfo about a new seat, to the seats that are ready for it.
        void Announce(Seat seat)
        {
            Dictionary<byte, object> parameters = JoinPlayerInfoParameters.GetParameters(new JoinPlayerInfo { pos = seat.Pos, player = seat.Info() });
            foreach (Seat other in Seats.Where(s => s != seat && s.Ready && s.Session != null))
            {
                server.Send(other.Session, OperationCode.JoinPlayerInfo, parameters);
                other.Known.Add(seat);
            }
        }

        void Close()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            server.Rooms.Remove(Id);
        }

        /// <summary>
        /// The room as the client draws it, with my seat; the seat then counts as informed.
        /// </summary>
        public RoomInfoResponse Info(Seat me)
        {
            me.Informed = true;
            me.Known = new HashSet<Seat>(Seats);
            bool turn = State == GameState.BETTING && actor != null;
            return new RoomInfoResponse
            {
                result = OperationResult.SUCCESS,
                kind = Kind,
                mode = Mode,
                gState = State,
                rState = Rematch,
                totalBet = Pot,
                callCost = turn ? Call(actor) : 0,
                myPlayerPos = me.Pos,
                currentPos = turn ? actor.Pos : PlayerPosition.NONE,
                firstPos = FirstPos,
                players = Seats.ToDictionary(s => s.Pos, s => s.Info()),
                playerCardDict = Seats.Where(s => s.InHand && s.Cards.Count > 0).ToDictionary(s => s.Pos, s => new List<Card>(s.Cards)),
                // The events belong to the hand on, so they go out only while one is.
                ingameEventDict = Playing ? new Dictionary<GameEventKind, int>(events) : new Dictionary<GameEventKind, int>(),
            };
        }

        /// <summary>
        /// The seat is ready for hands: it gets the seats that sat down since its RoomInfo, and a hand
        /// starts soon when two seats are ready.
        /// </summary>
        public void Ready(Seat seat)
        {
            seat.Ready = true;
            foreach (Seat other in Seats.Where(s => s != seat && !seat.Known.Contains(s)).ToList())
            {
                server.Send(seat.Session, OperationCode.JoinPlayerInfo, JoinPlayerInfoParameters.GetParameters(new JoinPlayerInfo { pos = other.Pos, player = other.Info() }));
                seat.Known.Add(other);
            }
            if (State == GameState.READY)
            {
                TryStart(server.Times.Start);
            }
        }

        /// <summary>
        /// A request to leave or move: carried out at once outside a hand. In a hand it is only
        /// noted: the client asks again once the hand is over, unless its player has cancelled.
        /// </summary>
        public void Reserve(Seat seat, bool move)
        {
            seat.Leaving = !move;
            seat.Moving = move;
            if (!seat.InHand)
            {
                server.Depart(seat);
            }
        }

        /// <summary>
        /// The seat's connection has ended: outside a hand it leaves now, in a hand when it is over;
        /// meanwhile the server chooses for it.
        /// </summary>
        public void Gone(Seat seat)
        {
            seat.Session = null;
            seat.Moving = false;
            seat.Leaving = true;
            if (!seat.InHand)
            {
                Remove(seat, false);
            }
        }

        /// <summary>
        /// Sends to every informed seat that is still connected.
        /// </summary>
        public void Broadcast(OperationCode code, Dictionary<byte, object> parameters, Seat except = null)
        {
            foreach (Seat seat in Seats.Where(s => s.Informed && s.Session != null && s != except))
            {
                server.Send(seat.Session, code, parameters);
            }
        }
        #endregion

        #region Timer
        // Sets the room's one pending step, replacing any earlier one.
        void Schedule(double seconds, Action action)
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            Timer t = null;
            t = new Timer(_ => Fire(t, action));
            timer = t;
            t.Change(TimeSpan.FromSeconds(Math.Max(0, seconds)), Timeout.InfiniteTimeSpan);
        }

        void Fire(Timer t, Action action)
        {
            lock (server.Gate)
            {
                if (timer != t)
                {
                    return;
                }
                timer = null;
                t.Dispose();
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Room " + Id + " failed: " + e);
                }
            }
        }
        #endregion

        #region Hand
        bool Eligible(Seat seat)
        {
            return seat.Ready && seat.Gold >= Stake;
        }

        void TryStart(double delay)
        {
            if (Seats.Count(Eligible) >= 2)
            {
                State = GameState.START;
                Schedule(delay, StartHand);
            }
            else
            {
                State = GameState.READY;
            }
        }

        List<Card> NewDeck()
        {
            if (server.NextDeck != null)
            {
                return server.NextDeck().Select(c => new Card { month = c.month, pattern = c.pattern }).ToList();
            }
            List<Card> cards = new List<Card>();
            for (int month = 1; month <= (Mode == GameMode.GODORI ? 12 : 10); month++)
            {
                for (int pattern = 1; pattern <= (Mode == GameMode.GODORI ? 4 : 2); pattern++)
                {
                    cards.Add(new Card { month = month, pattern = pattern });
                }
            }
            Card[] shuffled = cards.ToArray();
            Random.Shared.Shuffle(shuffled);
            return shuffled.ToList();
        }

        Card Draw()
        {
            return deck[dealt++];
        }

        // Ante, deal, the events, and the first-card pick (the bot picks at once).
        void StartHand()
        {
            foreach (Seat bot in Seats.Where(s => s.IsBot && s.Gold < Math.Max(Need, Stake)))
            {
                bot.Gold = BotGold;
            }
            List<Seat> players = Seats.Where(Eligible).OrderBy(s => s.Pos).ToList();
            if (players.Count < 2)
            {
                State = GameState.READY;
                return;
            }
            deck = NewDeck();
            dealt = 0;
            isRematch = false;
            Rematch = RematchState.NONE;
            Pot = 0;
            DateTime now = DateTime.Now;
            events = ServerData.Events.Where(e => e.startTime <= now && now <= e.endTime).ToDictionary(e => e.kind, e => 1);
            // The hands are ranked with the table that the clients build for these events.
            Genealogy.Init(events.ContainsKey(GameEventKind.JANGSA));
            foreach (Seat seat in players)
            {
                seat.InHand = true;
                seat.Dead = false;
                seat.Picked = false;
                seat.Choice = null;
                seat.Cards = new List<Card>();
                seat.Gold -= Stake;
                seat.Put = Stake;
                Pot += Stake;
            }
            for (int round = 0; round < (Mode == GameMode.GODORI ? 3 : 2); round++)
            {
                foreach (Seat seat in players)
                {
                    seat.Cards.Add(Draw());
                }
            }
            FirstPos = From(FirstPos).First(s => s.InHand).Pos;
            State = GameState.OPEN_CARD;
            StartSutdaGameResponse response = new StartSutdaGameResponse
            {
                totalBet = Pot,
                playerCardDict = players.ToDictionary(s => s.Pos, s => new List<Card>(s.Cards)),
                timelimit = server.Times.OpenCard,
                ingameEventDict = new Dictionary<GameEventKind, int>(events),
            };
            Broadcast(OperationCode.StartSutdaGame, StartSutdaGameResponseParameters.GetParameters(response));
            foreach (Seat seat in players.Where(s => s.Auto))
            {
                Pick(seat, seat.Cards[0]);
            }
            if (players.All(s => s.Picked))
            {
                Schedule(server.Times.Deal, StartBettingRound);
            }
            else
            {
                Schedule(server.Times.Deal + server.Times.OpenCard + server.Times.Grace, delegate
                {
                    foreach (Seat seat in Live.Where(s => !s.Picked))
                    {
                        Pick(seat, seat.Cards[0]);
                    }
                    StartBettingRound();
                });
            }
        }

        /// <summary>
        /// OpenCard: the seat shows one of its cards to the table.
        /// </summary>
        public ErrorMessage OpenCard(Seat seat, Card card)
        {
            if (State != GameState.OPEN_CARD)
            {
                return ErrorMessage.GAMESTATE_IS_NOT_PLAY;
            }
            if (!seat.Live || seat.Picked || !seat.Cards.Contains(card))
            {
                return ErrorMessage.DISCORD_CARD;
            }
            Pick(seat, card);
            if (Live.All(s => s.Picked))
            {
                Schedule(server.Times.Step, StartBettingRound);
            }
            return ErrorMessage.NONE;
        }

        void Pick(Seat seat, Card card)
        {
            int i = seat.Cards.IndexOf(card);
            card = seat.Cards[i];
            card.isOpened = true;
            seat.Cards[i] = card;
            seat.Picked = true;
            OpenCardResponse response = new OpenCardResponse { result = OperationResult.SUCCESS, pos = seat.Pos, card = card };
            Broadcast(OperationCode.OpenCard, OpenCardResponseParameters.GetParameters(response));
        }
        #endregion

        #region Betting
        long Call(Seat seat)
        {
            return Math.Max(0, currentBet - seat.RoundBet);
        }

        // What the action puts in: PING the ante, HALF half the pot after the call, DOUBLE twice the
        // call; a call is capped by the gold left (all-in).
        long Amount(Seat seat, BettingAction action)
        {
            long call = Call(seat);
            switch (action)
            {
                case BettingAction.CALL:
                    return Math.Min(call, seat.Gold);
                case BettingAction.PING:
                    return call + Stake;
                case BettingAction.HALF:
                    return call + (Pot + call) / 2;
                case BettingAction.DOUBLE:
                    return call * 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The actions the seat may take: CHECK or PING when nothing is to be called, else CALL;
        /// HALF and DOUBLE (when there is a bet) while the gold covers them; DIE. A seat with no gold
        /// left only calls.
        /// </summary>
        List<BettingAction> Actions(Seat seat)
        {
            List<BettingAction> actions = new List<BettingAction>();
            if (seat.Gold == 0)
            {
                actions.Add(BettingAction.CALL);
                return actions;
            }
            long call = Call(seat);
            actions.Add(call == 0 ? BettingAction.CHECK : BettingAction.CALL);
            if (call == 0 && seat.Gold >= Amount(seat, BettingAction.PING))
            {
                actions.Add(BettingAction.PING);
            }
            if (seat.Gold >= Amount(seat, BettingAction.HALF))
            {
                actions.Add(BettingAction.HALF);
            }
            if (call > 0 && seat.Gold >= Amount(seat, BettingAction.DOUBLE))
            {
                actions.Add(BettingAction.DOUBLE);
            }
            actions.Add(BettingAction.DIE);
            return actions;
        }

        // Has nothing more to do this round: acted since the last raise and matched it, or all-in.
        bool Done(Seat seat)
        {
            return seat.Acted && (seat.RoundBet == currentBet || seat.Gold == 0);
        }

        // Starts a betting round; null when fewer than two seats have gold to bet with.
        Seat BeginRound()
        {
            currentBet = 0;
            actor = null;
            foreach (Seat seat in Live)
            {
                seat.RoundBet = 0;
                seat.Acted = false;
            }
            if (Live.Count(s => s.Gold > 0) < 2)
            {
                return null;
            }
            return From(FirstPos).First(s => s.Live && s.Gold > 0);
        }

        void StartBettingRound()
        {
            State = GameState.BETTING;
            Seat first = BeginRound();
            if (first == null)
            {
                Schedule(server.Times.Step, AfterBetting);
                return;
            }
            StartBettingResponse response = new StartBettingResponse { firstPos = first.Pos, actionList = Actions(first), timelimit = server.Times.Betting };
            Broadcast(OperationCode.StartBetting, StartBettingResponseParameters.GetParameters(response));
            Turn(first);
        }

        // Waits for the seat's action: the bot calls or checks, an all-in seat calls at once, and a
        // player who lets the time run out checks, or dies when there is a bet to call.
        void Turn(Seat seat)
        {
            actor = seat;
            double delay = seat.Gold == 0 || seat.Session == null && !seat.IsBot ? 0 : seat.IsBot ? server.Times.Bot : server.Times.Betting + server.Times.Grace;
            BettingAction action = seat.Gold == 0 ? BettingAction.CALL
                : Call(seat) == 0 ? BettingAction.CHECK
                : seat.IsBot ? BettingAction.CALL : BettingAction.DIE;
            Schedule(delay, () => Act(seat, action));
        }

        /// <summary>
        /// Betting: the seat's action on its turn.
        /// </summary>
        public ErrorMessage Bet(Seat seat, BettingAction action)
        {
            if (State != GameState.BETTING || seat != actor)
            {
                return ErrorMessage.DISCORD_CURRENT_TURN;
            }
            if (!Actions(seat).Contains(action))
            {
                return ErrorMessage.NOW_ALLOWED_BETTING_ACTION;
            }
            Act(seat, action);
            return ErrorMessage.NONE;
        }

        void Act(Seat seat, BettingAction action)
        {
            long bet = Amount(seat, action);
            seat.Gold -= bet;
            seat.RoundBet += bet;
            seat.Put += bet;
            Pot += bet;
            if (action == BettingAction.DIE)
            {
                seat.Dead = true;
            }
            if (seat.RoundBet > currentBet)
            {
                currentBet = seat.RoundBet;
                foreach (Seat other in Live)
                {
                    other.Acted = false;
                }
            }
            seat.Acted = true;
            actor = null;
            List<Seat> live = Live;
            Seat next = live.Count < 2 ? null : From(seat.Pos).Skip(1).FirstOrDefault(s => s.Live && !Done(s));
            BettingResponse response = new BettingResponse
            {
                result = OperationResult.SUCCESS,
                pos = seat.Pos,
                action = action,
                bet = bet,
                afterGold = seat.Gold,
                // Part of this bet is one that an all-in seat cannot answer: it goes to a side pot.
                isSideBetting = bet > 0 && live.Any(s => s != seat && s.Gold == 0 && s.Put < seat.Put),
                betLimit = BettingLimit.NONE,
                totalBet = Pot,
                callCost = next == null ? 0 : Call(next),
                nextPos = next == null ? PlayerPosition.NONE : next.Pos,
                actionList = next == null ? new List<BettingAction>() : Actions(next),
                timelimit = server.Times.Betting,
            };
            Broadcast(OperationCode.Betting, BettingResponseParameters.GetParameters(response));
            if (next != null)
            {
                Turn(next);
            }
            else if (live.Count < 2)
            {
                Schedule(server.Times.Step, () => Finish(false));
            }
            else
            {
                Schedule(server.Times.Step, AfterBetting);
            }
        }

        // After a betting round: another card, the choice of the hand, or the showdown.
        void AfterBetting()
        {
            if (!isRematch && Live[0].Cards.Count < FinalCount)
            {
                AddCard();
            }
            else if (!isRematch && Mode == GameMode.NONE)
            {
                StartSelect();
            }
            else
            {
                Showdown();
            }
        }

        // One more card to each live seat: face up to all in Godori but for the last, which (like
        // the third card of the three-card mode) only its owner sees.
        void AddCard()
        {
            bool final = Live[0].Cards.Count + 1 == FinalCount;
            Dictionary<PlayerPosition, Card> added = new Dictionary<PlayerPosition, Card>();
            foreach (Seat seat in Live)
            {
                Card card = Draw();
                card.isOpened = !final;
                seat.Cards.Add(card);
                added.Add(seat.Pos, card);
            }
            Seat first = From(FirstPos).First(s => s.Live);
            AddedCardResponse response = new AddedCardResponse { isFinalRound = final, addedCardDict = added, highestPos = first.Pos };
            Broadcast(OperationCode.AddedCard, AddedCardResponseParameters.GetParameters(response));
            Schedule(server.Times.Deal, StartBettingRound);
        }
        #endregion

        #region Showdown
        List<SutdaCard> Sutda(List<Card> cards)
        {
            return cards.Select(c => new SutdaCard { month = c.month, pattern = c.pattern, isOpened = c.isOpened }).ToList();
        }

        // The hand's score with the game's own tables: Genealogy_Godori on all the cards in Godori;
        // else the chosen two cards, or the three when they make a set.
        int Score(Seat seat)
        {
            List<SutdaCard> cards = Sutda(seat.Choice ?? seat.Cards);
            if (Mode == GameMode.GODORI)
            {
                return Genealogy_Godori.GetValueGenealogy(cards);
            }
            if (cards.Count == 3)
            {
                return Math.Max(Genealogy.GetValueThreeGenealogy(cards), Genealogy.GetHighScoreGenealogy(cards));
            }
            return Genealogy.GetValueGenealogy(cards[0], cards[1]);
        }

        string HandName(int score)
        {
            GenealogyData data = (Mode == GameMode.GODORI ? Genealogy_Godori.listGenealogy : Genealogy.listGenealogy).Find(x => x.score == score);
            return data == null ? string.Empty : data.name;
        }

        // The best choice from three cards: all three when they make a set, else the best pair.
        List<Card> Best(List<Card> cards)
        {
            if (Genealogy.GetValueThreeGenealogy(Sutda(cards)) > 0)
            {
                return new List<Card>(cards);
            }
            List<SutdaCard> s = Sutda(cards);
            int[][] pairs = { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 0, 2 } };
            int[] best = pairs.OrderByDescending(p => Genealogy.GetValueGenealogy(s[p[0]], s[p[1]])).First();
            return new List<Card> { cards[best[0]], cards[best[1]] };
        }

        void StartSelect()
        {
            State = GameState.SELECT_GENEALOGY;
            StartSelectGenealogyResponse response = new StartSelectGenealogyResponse { timelimit = server.Times.SelectGenealogy };
            Broadcast(OperationCode.StartSelectGenealogy, StartSelectGenealogyResponseParameters.GetParameters(response));
            foreach (Seat seat in Live)
            {
                seat.Choice = seat.Auto ? Best(seat.Cards) : null;
            }
            if (Live.All(s => s.Choice != null))
            {
                Schedule(server.Times.Step, Showdown);
            }
            else
            {
                Schedule(server.Times.SelectGenealogy + server.Times.Grace, delegate
                {
                    foreach (Seat seat in Live.Where(s => s.Choice == null))
                    {
                        seat.Choice = Best(seat.Cards);
                        // The seat's client closes its choice on the reply for its seat.
                        if (seat.Session != null)
                        {
                            SelectGenealogyResponse chosen = new SelectGenealogyResponse { result = OperationResult.SUCCESS, message = ErrorMessage.NONE, pos = seat.Pos };
                            server.Send(seat.Session, OperationCode.SelectGenealogy, SelectGenealogyResponseParameters.GetParameters(chosen));
                        }
                    }
                    Showdown();
                });
            }
        }

        /// <summary>
        /// SelectGenealogy: the seat's two cards, or its three when they make a set.
        /// </summary>
        public ErrorMessage Select(Seat seat, List<Card> cards)
        {
            if (State != GameState.SELECT_GENEALOGY || !seat.Live || seat.Choice != null)
            {
                return ErrorMessage.GAMESTATE_IS_NOT_PLAY;
            }
            if (cards == null || cards.Count < 2 || cards.Count > 3 || cards.Distinct().Count() != cards.Count || !cards.All(seat.Cards.Contains))
            {
                return ErrorMessage.DISCORD_CARD;
            }
            seat.Choice = cards.Select(c => seat.Cards[seat.Cards.IndexOf(c)]).ToList();
            if (Live.All(s => s.Choice != null))
            {
                Schedule(server.Times.Step, Showdown);
            }
            return ErrorMessage.NONE;
        }

        void Showdown()
        {
            State = GameState.OPEN_CARD_ALL;
            List<Seat> live = Live;
            OpenCardAllResponse response = new OpenCardAllResponse
            {
                firstOpenPos = From(FirstPos).First(s => s.Live).Pos,
                playerGeneaologyDict = live.ToDictionary(s => s.Pos, s => (s.Choice ?? s.Cards).Select(c => new Card { month = c.month, pattern = c.pattern, isOpened = true }).ToList()),
            };
            Broadcast(OperationCode.OpenCardAll, OpenCardAllResponseParameters.GetParameters(response));
            Schedule(server.Times.Reveal * live.Count, () => Finish(true));
        }

        // The end of a hand: a rematch on a tie for the best hand or when the best is 구사 (three-card
        // mode), else the pot to the best hand.
        void Finish(bool shown)
        {
            List<Seat> live = Live;
            Dictionary<Seat, int> scores = live.ToDictionary(s => s, s => shown ? Score(s) : 0);
            int best = scores.Values.Max();
            if (shown && live.Count(s => scores[s] == best) > 1)
            {
                StartRematchOffer(RematchState.TIE, scores);
                return;
            }
            if (shown && Mode == GameMode.NONE && (HandName(best) == "구사" || HandName(best) == "멍텅구리구사"))
            {
                StartRematchOffer(RematchState.FOUR_NINE, scores);
                return;
            }
            Pay(live.OrderByDescending(s => scores[s]).ThenBy(s => ((int)s.Pos - (int)FirstPos + 5) % 5).ToList(), scores, shown);
        }

        // The pot, in side pots: each live seat in order of its hand takes what is left, from every
        // seat at most what it put in itself when it is all-in; what nobody could claim goes to the
        // best hand.
        void Pay(List<Seat> ranked, Dictionary<Seat, int> scores, bool shown)
        {
            List<Seat> hand = Seats.Where(s => s.InHand).OrderBy(s => s.Pos).ToList();
            Dictionary<Seat, long> left = hand.ToDictionary(s => s, s => s.Put);
            Dictionary<Seat, long> won = hand.ToDictionary(s => s, s => 0L);
            foreach (Seat winner in ranked)
            {
                foreach (Seat seat in hand)
                {
                    long take = winner.Gold == 0 ? Math.Min(left[seat], winner.Put) : left[seat];
                    left[seat] -= take;
                    won[winner] += take;
                }
            }
            Seat top = ranked[0];
            won[top] += left.Values.Sum();
            long pot = Pot;
            Dictionary<PlayerPosition, ScoreInfo> infos = new Dictionary<PlayerPosition, ScoreInfo>();
            foreach (Seat seat in hand)
            {
                seat.Gold += won[seat];
                infos.Add(seat.Pos, Result(seat, won[seat] - seat.Put, shown, scores));
            }
            EndSutdaGameResponse response = new EndSutdaGameResponse { scoreInfoDict = infos, firstPos = top.Pos, rematch = RematchState.NONE };
            Broadcast(OperationCode.EndSutdaGame, EndSutdaGameResponseParameters.GetParameters(response));

            SimpleScore record = new SimpleScore
            {
                gameTime = DateTime.Now,
                nsArray = hand.Select(s => new NickAndSum { nickname = s.Nickname, sum = infos[s.Pos].sum }).ToArray(),
            };
            foreach (Seat seat in hand.Where(s => !s.IsBot))
            {
                Account account = seat.Account;
                long sum = infos[seat.Pos].sum;
                if (seat == top)
                {
                    account.WinCnt++;
                    account.BestWinGold = Math.Max(account.BestWinGold, sum);
                }
                else
                {
                    account.DefeatCnt++;
                }
                if (sum < 0)
                {
                    account.LossGold -= sum;
                }
                account.Records.Add(record);
            }
            // A hundredth of every pot feeds the jackpot shown in the rooms.
            server.SetJackpots(server.Jackpot + pot / 100, server.Jackpot2);

            FirstPos = top.Pos;
            foreach (Seat seat in Seats)
            {
                seat.InHand = false;
                seat.Dead = false;
                seat.Offered = false;
                seat.Cards = new List<Card>();
                seat.Choice = null;
                seat.Put = 0;
                seat.RoundBet = 0;
            }
            Pot = 0;
            isRematch = false;
            Rematch = RematchState.NONE;
            actor = null;
            State = GameState.END;
            Schedule(server.Times.NextHand, NextHand);
        }

        // A seat's line of the result: its hand's name when shown, "다이" when it folded.
        ScoreInfo Result(Seat seat, long sum, bool shown, Dictionary<Seat, int> scores)
        {
            return new ScoreInfo
            {
                nickname = seat.Nickname,
                jokboStr = seat.Dead ? "다이" : shown ? HandName(scores[seat]) : string.Empty,
                sum = sum,
                afterGold = seat.Gold,
                hasLeft = seat.Leaving || seat.Moving || seat.Session == null && !seat.IsBot,
            };
        }

        // After the pause: the seats whose connection ended during the hand leave, then the next
        // hand.
        void NextHand()
        {
            foreach (Seat seat in Seats.Where(s => s.Leaving && s.Session == null && !s.IsBot).ToList())
            {
                server.Depart(seat);
            }
            if (!server.Rooms.ContainsKey(Id))
            {
                return;
            }
            TryStart(0);
        }
        #endregion

        #region Rematch
        // EndSutdaGame with the rematch; a seat that folded may buy back in for half the pot.
        void StartRematchOffer(RematchState state, Dictionary<Seat, int> scores)
        {
            State = GameState.JOIN_REMATCH;
            Rematch = state;
            half = Pot / 2;
            List<Seat> hand = Seats.Where(s => s.InHand).OrderBy(s => s.Pos).ToList();
            foreach (Seat seat in hand)
            {
                seat.Offered = seat.Dead && !seat.Auto;
            }
            // With no seat to wait for, no time limit: the clients open no popup, and the rematch
            // starts after the tie effect, a Step's time.
            bool offered = hand.Any(s => s.Offered);
            EndSutdaGameResponse response = new EndSutdaGameResponse
            {
                scoreInfoDict = hand.ToDictionary(s => s.Pos, s => Result(s, -s.Put, true, scores)),
                firstPos = From(FirstPos).First(s => s.Live).Pos,
                rematch = state,
                rematchTimeLimit = offered ? server.Times.Rematch : 0f,
                halfTotalBet = half,
            };
            Broadcast(OperationCode.EndSutdaGame, EndSutdaGameResponseParameters.GetParameters(response));
            // The client opens its popup after the tie effect, a Step's time.
            double wait = offered ? server.Times.Step + server.Times.Rematch + server.Times.Grace : server.Times.Step;
            Schedule(wait, StartRematch);
        }

        /// <summary>
        /// JoinRematch: a seat that folded takes the rematch (paying half the pot) or declines.
        /// </summary>
        public ErrorMessage JoinRematch(Seat seat, bool agreement)
        {
            if (State != GameState.JOIN_REMATCH || !seat.Offered)
            {
                return ErrorMessage.GAMESTATE_IS_NOT_PLAY;
            }
            seat.Offered = false;
            ErrorMessage error = agreement && seat.Gold <= half ? ErrorMessage.NOt_ENOUGH_GOLD : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                if (agreement)
                {
                    seat.Gold -= half;
                    seat.Put += half;
                    Pot += half;
                    seat.Dead = false;
                }
                JoinRematchResponse response = new JoinRematchResponse { result = OperationResult.SUCCESS, pos = seat.Pos, agreement = agreement, afterGold = seat.Gold, totalBet = Pot };
                Broadcast(OperationCode.JoinRematch, JoinRematchResponseParameters.GetParameters(response));
            }
            if (!Seats.Any(s => s.Offered))
            {
                Schedule(server.Times.Step, StartRematch);
            }
            return error;
        }

        // Two new cards to each live seat and a betting round on the pot as it stands.
        void StartRematch()
        {
            foreach (Seat seat in Seats)
            {
                seat.Offered = false;
            }
            isRematch = true;
            deck = NewDeck();
            dealt = 0;
            foreach (Seat seat in Seats.Where(s => s.InHand))
            {
                seat.Cards = new List<Card>();
                seat.Choice = null;
            }
            List<Seat> live = Live;
            for (int round = 0; round < 2; round++)
            {
                foreach (Seat seat in live)
                {
                    seat.Cards.Add(Draw());
                }
            }
            State = GameState.BETTING;
            Seat first = BeginRound();
            StartRematchGameResponse response = new StartRematchGameResponse
            {
                playerCardDict = live.ToDictionary(s => s.Pos, s => new List<Card>(s.Cards)),
                firstPos = first == null ? From(FirstPos).First(s => s.Live).Pos : first.Pos,
                actionList = first == null ? new List<BettingAction>() : Actions(first),
                timelimit = server.Times.Betting,
            };
            Broadcast(OperationCode.StartRematchGame, StartRematchGameResponseParameters.GetParameters(response));
            if (first == null)
            {
                Schedule(server.Times.Step, AfterBetting);
            }
            else
            {
                Turn(first);
            }
        }
        #endregion
    }
}
