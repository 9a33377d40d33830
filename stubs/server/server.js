// Stand-in of the game's servers (not the real ones), on 127.0.0.1:
// - socket.io: prints the report events it gets (install, enter_game, data) and answers data with config,
//   read from the JSON file named by CONFIG_FILE (default config.json beside this file);
// - HTTP: the score paths of BBPostScore (best score of a table as score:nick:country, empty when none;
//   a post keeps the best score of its table and answers done) and the country look-up (COUNTRY_CODE, default XX).
// Proxy-form request URLs are accepted, so http_proxy can point the game's fixed hosts here.
const http = require('http');
const fs = require('fs');
const path = require('path');
const { Server } = require('socket.io');

const port = Number(process.env.PORT || 47310);
const configFile = process.env.CONFIG_FILE || path.join(__dirname, 'config.json');
const best = {};

function readForm(req, done) {
  let body = '';
  req.on('data', chunk => { body += chunk; });
  req.on('end', () => done(new URLSearchParams(body)));
}

const server = http.createServer((req, res) => {
  const route = new URL(req.url, 'http://127.0.0.1').pathname;
  readForm(req, form => {
    const table = form.get('mytable');
    if (route.endsWith('/getBestScore.php')) {
      const b = best[table];
      res.end(b ? `${b.score}:${b.nick}:${b.country}` : '');
    } else if (route.endsWith('/postScore_dinamic.php')) {
      const score = Number(form.get('score'));
      console.log('score', table, form.get('name'), score, form.get('country'));
      if (!best[table] || score > best[table].score) {
        best[table] = { score, nick: form.get('name'), country: form.get('country') };
      }
      res.end('done');
    } else if (route.endsWith('/getCountryCode.php')) {
      res.end(process.env.COUNTRY_CODE || 'XX');
    } else {
      res.statusCode = 404;
      res.end('not found');
    }
  });
});

const io = new Server(server);
io.on('connection', socket => {
  for (const name of ['install', 'enter_game', 'data']) {
    socket.on(name, data => {
      console.log(name, JSON.stringify(data));
      if (name === 'data') socket.emit('config', JSON.parse(fs.readFileSync(configFile, 'utf8')));
    });
  }
});

server.listen(port, '127.0.0.1', () => console.log(`server stand-in listening on 127.0.0.1:${port}`));
