// Part of the game server stand-in: the answers to the room requests (JoinRoom, RoomInfo,
// ReadyForGame, the in-hand requests, LeaveRoom, MoveRoom, SendEmoji, ReportBackground), each read
// with the game's own request codec; the rooms themselves are in Room.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// The rooms' time limits and pauses; tests may shorten them (holding Gate, or before Start).
        /// </summary>
        public RoomTimes Times = new RoomTimes();

        /// <summary>
        /// When set, each deal (a hand's start, a rematch) takes its cards from the front of the list
        /// this returns instead of a shuffled deck: one card to each seat dealt in, in seat order
        /// (POS1 first), round after round; the added cards of a hand follow from the same list,
        /// one to each live seat in seat order.
        /// </summary>
        public Func<List<SutdaCard>> NextDeck;

        /// <summary>
        /// The open rooms by id; a room closes when its last player leaves.
        /// </summary>
        public readonly Dictionary<int, Room> Rooms = new Dictionary<int, Room>();

        int lastRoomId;

        partial void RegisterRooms()
        {
            Genealogy_Godori.Init();
            Register(OperationCode.JoinRoom, OnJoinRoom);
            Register(OperationCode.RoomInfo, OnRoomInfo);
            Register(OperationCode.ReadyForGame, OnReadyForGame);
            Register(OperationCode.LeaveRoom, OnLeaveRoom);
            Register(OperationCode.MoveRoom, OnMoveRoom);
            Register(OperationCode.OpenCard, OnOpenCard);
            Register(OperationCode.Betting, OnBetting);
            Register(OperationCode.SelectGenealogy, OnSelectGenealogy);
            Register(OperationCode.JoinRematch, OnJoinRematch);
            Register(OperationCode.SendEmoji, OnSendEmoji);
            Register(OperationCode.ReportBackground, OnReportBackground);
        }

        partial void CountRoomPlayers(int[,] counts)
        {
            foreach (Room room in Rooms.Values)
            {
                counts[(int)room.Mode, (int)room.Kind] += room.Seats.Count;
            }
        }

        partial void SessionClosed(Session session)
        {
            foreach (Seat seat in Rooms.Values.SelectMany(r => r.Seats).Where(s => s.Session == session).ToList())
            {
                seat.Room.Gone(seat);
            }
        }

        Seat SeatOf(Account account)
        {
            return account == null ? null : Rooms.Values.SelectMany(r => r.Seats).FirstOrDefault(s => s.Account == account);
        }

        // The session's seat at pos in the room, else null.
        Seat FindSeat(Session session, int roomId, PlayerPosition pos)
        {
            Room room;
            if (session.Account == null || !Rooms.TryGetValue(roomId, out room))
            {
                return null;
            }
            return room.Seats.FirstOrDefault(s => s.Pos == pos && s.Account == session.Account);
        }

        // A room of the kind and mode with a free seat, preferring one with players; else a new one.
        Room FindRoom(RoomKind kind, GameMode mode, Room except)
        {
            Room room = Rooms.Values.Where(r => r.Kind == kind && r.Mode == mode && r != except && r.Seats.Count < 5)
                .OrderByDescending(r => r.Seats.Count(s => !s.IsBot)).FirstOrDefault();
            if (room == null)
            {
                room = new Room(this, ++lastRoomId, kind, mode);
                Rooms.Add(room.Id, room);
            }
            return room;
        }

        static ErrorMessage CheckGold(Account account, RoomKind kind, GameMode mode)
        {
            long need = Utility.GetNeedRoomMoneyByRoomKind(kind, mode);
            return need < 0 ? ErrorMessage.INVALID_VALUE : account.Gold < need ? ErrorMessage.NOt_ENOUGH_GOLD : ErrorMessage.NONE;
        }

        /// <summary>
        /// Takes a seat out of its room now. A leaver and the room get LeaveRoom; a mover gets a seat
        /// in another room of the kind it asked for and the MoveRoom reply, the room LeaveRoom.
        /// </summary>
        internal void Depart(Seat seat)
        {
            Room room = seat.Room;
            if (!seat.Moving || seat.Session == null)
            {
                room.Remove(seat, true);
                return;
            }
            ErrorMessage error = CheckGold(seat.Account, seat.MoveKind, seat.MoveMode);
            seat.Moving = false;
            MoveRoomResponse response = new MoveRoomResponse { result = Result(error), message = error };
            if (error == ErrorMessage.NONE)
            {
                room.Remove(seat, false);
                Room next = FindRoom(seat.MoveKind, seat.MoveMode, room);
                next.Join(seat.Account, seat.Session);
                response.roomId = next.Id;
            }
            Send(seat.Session, OperationCode.MoveRoom, MoveRoomResponseParameters.GetParameters(response));
        }

        void OnJoinRoom(Session session, Dictionary<byte, object> parameters)
        {
            JoinRoomRequest request = JoinRoomRequestParameters.GetRequest(parameters);
            Account account = Signed(session, request.userId);
            Seat old = SeatOf(account);
            ErrorMessage error = account == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : old != null && old.InHand ? ErrorMessage.PLAYING_PLAYER : CheckGold(account, request.kind, request.mode);
            JoinRoomResponse response = new JoinRoomResponse { result = Result(error), message = error };
            if (error == ErrorMessage.NONE)
            {
                // A seat left behind (the client went back to the lobby without leaving) goes first.
                if (old != null)
                {
                    old.Room.Remove(old, false);
                }
                Room room = FindRoom(request.kind, request.mode, null);
                room.Join(account, session);
                response.roomId = room.Id;
            }
            Send(session, OperationCode.JoinRoom, JoinRoomResponseParameters.GetParameters(response));
        }

        void OnRoomInfo(Session session, Dictionary<byte, object> parameters)
        {
            RoomInfoRequest request = RoomInfoRequestParameters.GetRequest(parameters);
            Account account = Signed(session, request.userId);
            Room room;
            Rooms.TryGetValue(request.roomId, out room);
            Seat seat = room == null ? null : room.Seats.FirstOrDefault(s => s.Account != null && s.Account == account);
            RoomInfoResponse response;
            if (seat == null)
            {
                ErrorMessage error = room == null ? ErrorMessage.THERE_IS_NO_ROOM : ErrorMessage.THERE_IS_NO_PLAYER;
                response = new RoomInfoResponse
                {
                    result = OperationResult.FAIL,
                    message = error,
                    players = new Dictionary<PlayerPosition, PlayerInfo>(),
                    playerCardDict = new Dictionary<PlayerPosition, List<Card>>(),
                    ingameEventDict = new Dictionary<GameEventKind, int>(),
                };
            }
            else
            {
                seat.Session = session;
                response = room.Info(seat);
            }
            Send(session, OperationCode.RoomInfo, RoomInfoResponseParameters.GetParameters(response));
        }

        // No reply: the client has no handler for one.
        void OnReadyForGame(Session session, Dictionary<byte, object> parameters)
        {
            ReadyForGameRequest request = ReadyForGameRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            if (seat != null && seat.Informed)
            {
                seat.Room.Ready(seat);
            }
        }

        // The reply (a broadcast) comes when the seat leaves, which in a hand is when it is over.
        void OnLeaveRoom(Session session, Dictionary<byte, object> parameters)
        {
            LeaveRoomRequest request = LeaveRoomRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            if (seat == null)
            {
                LeaveRoomResponse response = new LeaveRoomResponse { result = OperationResult.FAIL, message = ErrorMessage.THERE_IS_NO_PLAYER, pos = request.pos };
                Send(session, OperationCode.LeaveRoom, LeaveRoomResponseParameters.GetParameters(response));
                return;
            }
            seat.Room.Reserve(seat, false);
        }

        // As LeaveRoom; the reply comes when the seat has moved.
        void OnMoveRoom(Session session, Dictionary<byte, object> parameters)
        {
            MoveRoomRequest request = MoveRoomRequestParameters.GetRequest(parameters);
            Account account = Signed(session, request.userId);
            Seat seat = SeatOf(account);
            ErrorMessage error = seat == null || seat.Pos != request.pos ? ErrorMessage.THERE_IS_NO_PLAYER : CheckGold(account, request.kind, request.mode);
            if (error != ErrorMessage.NONE)
            {
                MoveRoomResponse response = new MoveRoomResponse { result = OperationResult.FAIL, message = error };
                Send(session, OperationCode.MoveRoom, MoveRoomResponseParameters.GetParameters(response));
                return;
            }
            seat.MoveKind = request.kind;
            seat.MoveMode = request.mode;
            seat.Room.Reserve(seat, true);
        }

        // Success is broadcast by the room; a failure goes back to the asker.
        void OnOpenCard(Session session, Dictionary<byte, object> parameters)
        {
            OpenCardRequest request = OpenCardRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            ErrorMessage error = seat == null ? ErrorMessage.THERE_IS_NO_PLAYER : seat.Room.OpenCard(seat, request.card);
            if (error != ErrorMessage.NONE)
            {
                OpenCardResponse response = new OpenCardResponse { result = OperationResult.FAIL, message = error, pos = request.pos, card = request.card };
                Send(session, OperationCode.OpenCard, OpenCardResponseParameters.GetParameters(response));
            }
        }

        void OnBetting(Session session, Dictionary<byte, object> parameters)
        {
            BettingRequest request = BettingRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            ErrorMessage error = seat == null ? ErrorMessage.THERE_IS_NO_PLAYER : seat.Room.Bet(seat, request.action);
            if (error != ErrorMessage.NONE)
            {
                BettingResponse response = new BettingResponse
                {
                    result = OperationResult.FAIL,
                    message = error,
                    pos = request.pos,
                    action = request.action,
                    afterGold = seat == null ? 0 : seat.Gold,
                    totalBet = seat == null ? 0 : seat.Room.Pot,
                    actionList = new List<BettingAction>(),
                };
                Send(session, OperationCode.Betting, BettingResponseParameters.GetParameters(response));
            }
        }

        void OnSelectGenealogy(Session session, Dictionary<byte, object> parameters)
        {
            SelectGenealogyRequest request = SelectGenealogyRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            ErrorMessage error = seat == null ? ErrorMessage.THERE_IS_NO_PLAYER : seat.Room.Select(seat, request.cardList);
            SelectGenealogyResponse response = new SelectGenealogyResponse { result = Result(error), message = error, pos = request.pos };
            Send(session, OperationCode.SelectGenealogy, SelectGenealogyResponseParameters.GetParameters(response));
        }

        void OnJoinRematch(Session session, Dictionary<byte, object> parameters)
        {
            JoinRematchRequest request = JoinRematchRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            ErrorMessage error = seat == null ? ErrorMessage.THERE_IS_NO_PLAYER : seat.Room.JoinRematch(seat, request.agreement);
            if (error != ErrorMessage.NONE)
            {
                JoinRematchResponse response = new JoinRematchResponse
                {
                    result = OperationResult.FAIL,
                    message = error,
                    pos = request.pos,
                    agreement = request.agreement,
                    afterGold = seat == null ? 0 : seat.Gold,
                    totalBet = seat == null ? 0 : seat.Room.Pot,
                };
                Send(session, OperationCode.JoinRematch, JoinRematchResponseParameters.GetParameters(response));
            }
        }

        // To the whole room, the sender too; its client skips its own.
        void OnSendEmoji(Session session, Dictionary<byte, object> parameters)
        {
            SendEmojiRequest request = SendEmojiRequestParameters.GetRequest(parameters);
            Seat seat = FindSeat(session, request.roomId, request.pos);
            if (seat != null)
            {
                SendEmojiResponse response = new SendEmojiResponse { pos = seat.Pos, emojiNo = request.emojiNo };
                seat.Room.Broadcast(OperationCode.SendEmoji, SendEmojiResponseParameters.GetParameters(response));
            }
        }

        void OnReportBackground(Session session, Dictionary<byte, object> parameters)
        {
            ReportBackgroundRequest request = ReportBackgroundRequestParameters.GetRequest(parameters);
            ErrorMessage error = FindSeat(session, request.roomId, request.pos) == null ? ErrorMessage.THERE_IS_NO_PLAYER : ErrorMessage.NONE;
            ReportBackgroundResponse response = new ReportBackgroundResponse { result = Result(error), message = error };
            Send(session, OperationCode.ReportBackground, ReportBackgroundResponseParameters.GetParameters(response));
        }
    }
}
