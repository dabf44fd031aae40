// Stand-in for the PlayerIO client SDK's entry: logging a user in (connect by user id, simple
// login, simple register), the Client it gives, the callback delegates and the errors. The
// service answers in process (Service.cs); every callback runs on the main thread on a later frame.
using System;
using System.Linq;

namespace PlayerIOClient
{
    public delegate void Callback();

    public delegate void Callback<T>(T value);

    public enum ErrorCode
    {
        GeneralError,
        NetworkIssue,
        InvalidAuth,
        UnknownUser,
        InvalidPassword,
        InvalidRegistrationData,
        UnknownRoom,
        RoomAlreadyExists,
        ObjectAlreadyExists,
    }

    public class PlayerIOError : Exception
    {
        public PlayerIOError(ErrorCode errorCode, string message) : base(message) { ErrorCode = errorCode; }

        public ErrorCode ErrorCode { get; private set; }

        public override string ToString() { return "PlayerIOError[" + ErrorCode + "]: " + Message; }
    }

    /// <summary>Logs users in to the service; the success callback gets the user's Client.</summary>
    public static class PlayerIO
    {
        /// <summary>Connects the user with this id, creating the account on first use; the auth must not be empty.</summary>
        public static void Connect(string userId, string auth, Callback<Client> success, Callback<PlayerIOError> error)
        {
            Service.Later(() =>
            {
                if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(auth))
                    throw new PlayerIOError(ErrorCode.InvalidAuth, "A user id and an auth are required.");
                Service service = Service.Current;
                if (!service.accounts.ContainsKey(userId)) service.accounts[userId] = new Account { userId = userId };
                return new Client(userId);
            }, success, error);
        }

        /// <summary>Logs in a registered user by user name or email and password.</summary>
        public static void SimpleConnect(string usernameOrEmail, string password, Callback<Client> success, Callback<PlayerIOError> error)
        {
            Service.Later(() =>
            {
                Service service = Service.Current;
                Account account;
                if (!service.accounts.TryGetValue(usernameOrEmail ?? "", out account))
                    account = service.accounts.Values.FirstOrDefault(a => a.email != null && string.Equals(a.email, usernameOrEmail, StringComparison.OrdinalIgnoreCase));
                if (account == null) throw new PlayerIOError(ErrorCode.UnknownUser, "Unknown user: " + usernameOrEmail);
                if (account.password == null || account.password != password) throw new PlayerIOError(ErrorCode.InvalidPassword, "Invalid password.");
                return new Client(account.userId);
            }, success, error);
        }

        /// <summary>Registers a user with a free name and email, then logs it in.</summary>
        public static void SimpleRegister(string username, string password, string email, Callback<Client> success, Callback<PlayerIOError> error)
        {
            Service.Later(() =>
            {
                Service service = Service.Current;
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                    throw new PlayerIOError(ErrorCode.InvalidRegistrationData, "A user name and a password are required.");
                if (service.accounts.ContainsKey(username))
                    throw new PlayerIOError(ErrorCode.InvalidRegistrationData, "The user name is already taken: " + username);
                if (!string.IsNullOrEmpty(email) && service.accounts.Values.Any(a => string.Equals(a.email, email, StringComparison.OrdinalIgnoreCase)))
                    throw new PlayerIOError(ErrorCode.InvalidRegistrationData, "The email is already in use: " + email);
                service.accounts[username] = new Account { userId = username, password = password, email = email };
                return new Client(username);
            }, success, error);
        }
    }

    /// <summary>A logged-in user's handle on the service.</summary>
    public class Client
    {
        internal Client(string userId)
        {
            ConnectUserId = userId;
            BigDB = new BigDB();
            Achievements = new Achievements(userId);
            Multiplayer = new Multiplayer(userId);
        }

        public string ConnectUserId { get; private set; }
        public BigDB BigDB { get; private set; }
        public Achievements Achievements { get; private set; }
        public Multiplayer Multiplayer { get; private set; }
    }
}
